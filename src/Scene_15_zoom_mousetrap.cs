/*
 * Applying "17_wrench" sets "15_zoom_mousetrap_tim_free", which the room and car scenes use to
 * show Tim. On a first application it also sets the hint flag that points to the car zoom, and
 * plays the open animation before closing. On a restored completion it rewinds the animation and
 * closes at once.
 */
using UnityEngine;

public class Scene_15_zoom_mousetrap : ZoomSceneWide {

  // Necessary refs.
  [SerializeField] ActiveZone m_zoneApplyWrench;
  [SerializeField] CompositionSequence m_animOpenBracket;

  public override void Awake()
  {
    base.Awake();

    // Animation playing by another task.
    m_animOpenBracket.Stop();

    ShowTipOnClick(m_zoneApplyWrench, "15_zoom_mousetrap_tim_foot_click", 
                                      "15_zoom_mousetrap_tim_foot_click1",
                                      "15_zoom_mousetrap_tim_foot_click2");
  }

  public override void Start()
  {
    base.Start();

    AddApplyToolTask("17_wrench", m_zoneApplyWrench, (Task task) => {
      m_zoneApplyWrench.Hide();
      // Set in both branches, so Tim counts as free on restore as well.
      GameState.Set("15_zoom_mousetrap_tim_free");

      if(!task.complete)
      {
        // Set only on a first application; the car zoom removes this flag when it validates.
        GameState.Set("15_zoom_mousetrap_tim_free_must_go_to_zoom_car");
        // Animation playing.
        PlayAnimWithSound(m_animOpenBracket, m_sounds["open_bracket"], false)
          .onFinish = (CompositionSequence a) => {
            DisableAt(ZoomDisablingTime);
          };
      }
      else
      {
        m_animOpenBracket.Rewind();
        DisableAt(ZoomDisablingTime);
      }
    }, false);
  }
}
