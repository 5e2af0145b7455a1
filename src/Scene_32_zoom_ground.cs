/*
 * Runs the ground close-up. Finding the key sets 32_zoom_ground_key_found, which the tree scene
 * reads to hide its key layer. Applying the sleeping sausage sets 32_zoom_ground_sausage_applied
 * and closes the zoom. Once 32_dialog_movie_played is set, a clock part can be collected, which
 * plays a transition movie and loads 27_dump.
 */
using System;
using UnityEngine;

public class Scene_32_zoom_ground : ZoomSceneWide
{
  private const string MOVIE_32_LOAD_27 = "32_load_27";
  [SerializeField]
  protected ActiveZone m_zoneApplySausage;
  [SerializeField]
  protected ActiveZone m_zoneFindKey;
  [SerializeField]
  protected ActiveZone m_zoneFindClockPart;
  [SerializeField]
  protected Sprite m_layerKey;
  [SerializeField]
  protected Sprite m_layerSausage;
  [SerializeField]
  protected Sprite m_layerSausageShadow;
  [SerializeField]
  protected Sprite m_layerClockPart;

  public override void Start()
  {
    base.Start();
    this.PlaySound(this.m_sounds["internoise"], true);
    this.m_layerSausage.Hide();
    this.m_layerSausageShadow.Hide();
    this.m_zoneFindClockPart.Hide();
    this.m_layerClockPart.Hide();
    this.AddFindToolTask("32_garage_key", this.m_layerKey.gameObject, this.m_zoneFindKey, task => GameState.Set("32_zoom_ground_key_found"));
    this.AddApplyToolTask("31_sleeping_sausage", this.m_zoneApplySausage, task =>
    {
      this.m_zoneApplySausage.Hide();
      GameState.Set("32_zoom_ground_sausage_applied");
      if (task.complete)
        return;
      this.PlaySound(this.m_sounds["apply_sleeping_sausage"], false);
      this.m_layerSausage.Show();
      this.m_layerSausageShadow.Show();
      // The sausage layers and the close happen only on the animated path, while the flag above is
      // set on both paths.
      this.CloseAt(0.0f);
    }, false);
    if (GameState.Has("32_dialog_movie_played"))
    {
      this.m_zoneFindClockPart.Show();
      this.m_layerClockPart.Show();
    }
    this.AddTriggerTask(this.m_zoneFindClockPart, task =>
    {
      GameState.SetIfNot("23_childhood_tree_alarm_clock_found");
      this.m_zoneFindClockPart.Hide();
      // Closing is turned off for the rest of this sequence, which ends in a level load instead of
      // a return to the tree.
      this.SetCanClose(false);
      IngamePanel.instance.GetClockPart(this.m_layerClockPart, 5, () => this.PlayMovie("32_load_27", 9f, () => this.PlaySound(this.m_sounds["32_load_27"])).onFinish += () =>
      {
        this.StopSound(this.m_sounds["32_load_27"]);
        App.LoadLevel("27_dump");
      });
    }, Cursor.Type.HandAnimated);
  }

  public override void OnLeave()
  {
    // Leaving after the sausage is applied marks 32_dialog_movie_played through SetIfNot. When
    // that call returns true, the clock part zone and layer are shown.
    if (GameState.Has("32_zoom_ground_sausage_applied") && GameState.SetIfNot("32_dialog_movie_played"))
    {
      this.m_zoneFindClockPart.Show();
      this.m_layerClockPart.Show();
    }
    base.OnLeave();
  }
}
