/*
 * Registers beholder eye 33 under the tiny room's name and a find task for the needle. The zoom
 * closes when the needle is found if eye 33 has already been found. Otherwise it closes when the
 * eye's idle zone is clicked after the needle has been found.
 */
using UnityEngine;

public class Scene_15_zoom_table : ZoomSceneWide {

  // Necessary refs.
  [SerializeField] ActiveZone m_zoneNeedle;
  [SerializeField] CompositionSequence m_animThread;

  [SerializeField] CompositionElement m_layerNeedle;
  [SerializeField] CompositionElement m_threadShadow;
  [SerializeField] CompositionSequence m_layerThread;

  [SerializeField]  CompositionSequence m_beholder1hide;
  [SerializeField]  CompositionSequence m_beholder1come;
  [SerializeField]  CompositionSequence m_beholder1idle;
  [SerializeField]  ActiveZone m_zoneBeholder1hide;
  [SerializeField]  ActiveZone m_zoneBeholder1idle;

  public override void Awake()
  {
    base.Awake();

    m_animThread.Stop();
  }

  public override void Start()
  {
    base.Start();

    // Beholder.
    Beholder.AddBeholderEye("15_tiny_room", 33, m_zoneBeholder1hide,
                            m_beholder1hide, m_beholder1come, 
                            m_zoneBeholder1idle, m_beholder1idle);


    // Remove thread from table.
    FindToolTask findNeedle = AddFindToolTask("15_needle", m_layerNeedle.gameObject, m_zoneNeedle, (Task task) => {
        // The needle was found after the eye, so the zoom closes now; otherwise the click handler
        // below closes it later.
        if(Beholder.IsFindBeholder(33))
        {
          DisableAt(ZoomDisablingTime);
        }
    });

    // Added with +=, so any other handlers on the zone stay attached.
    m_zoneBeholder1idle.onMouseClick += (MouseResponder click) => {
      if(findNeedle.complete)
        DisableAt(ZoomDisablingTime);
    };

  }
}
