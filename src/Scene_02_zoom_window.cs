/*
 * Handles the window zoom. Finding the handle sets 02_zoom_handle_found, hides the handle's
 * shadow, reveals the link to the photo zoom and hides the tip zone. Tutorial step 4 is registered
 * from Start when the tutorial is incomplete and its current step is at most 9. It points at the
 * handle and completes when that zone is clicked.
 */
using UnityEngine;

public class Scene_02_zoom_window : ZoomSceneWide
{
    [SerializeField] ActiveZone m_zoneFindHandle;
    [SerializeField] ActiveZone m_zoneTip;

    [SerializeField] Sprite m_layerHandle;
    [SerializeField] Sprite m_layerShadowHandle;

    [SerializeField] ActiveZone m_zoneZoomPhoto;

    Tutorial tutorial;
    TutorialStep step4;

    public override void Awake()
    {
        base.Awake();

        ShowTipOnClick(m_zoneTip, "02_zoom_window");
        CreateZoomLink(m_zoneZoomPhoto, "02_zoom_photo");
        // The photo zoom link stays hidden until the handle has been found.
        m_zoneZoomPhoto.Hide();
    }

	public override void Start () 
    {
        base.Start();
        AddFindToolTask("02_handle", m_layerHandle.gameObject, m_zoneFindHandle, (Task task) =>
            {
                GameState.Set("02_zoom_handle_found");
                m_layerShadowHandle.Hide();
                // Both branches do the same work, so a restored find leaves the view identical to
                // a fresh one.
                if (!task.complete)
                {
                    m_zoneZoomPhoto.Show();
                    m_zoneTip.Hide();
                }
                else
                {
                    m_zoneZoomPhoto.Show();
                    m_zoneTip.Hide();
                }
            });

        AddTutorial();
	}

    private void AddTutorial()
    {
        if (GlobalHint.NeedCollectGameInfo || Tutorial.isComplete || Tutorial.currentStep > 9) return;
        tutorial = Tutorial.instance;

        TutorialStep step4 = new TutorialStep
        {
            number = 4, actionText = "02_take_handle_click",
            text = "02_take_handle",
            position = new Vector2(1340, 580), screen = this,
            arrowsPos = new System.Collections.Generic.List<Vector2> { m_zoneFindHandle.globalPos},
            availableObjects = new System.Collections.Generic.HashSet<TutorialStep.TutorialActionObject> { new TutorialStep.TutorialActionObject { alredyUsed = false, displayAction = TutorialStep.DisplayAction.Hide, stepAction = TutorialStep.StepAction.Complete, element = m_zoneFindHandle } }
        };

        // The handle zone's click is forwarded to the step, whose action object uses
        // StepAction.Complete with DisplayAction.Hide.
        m_zoneFindHandle.onMouseClick += step4.OnElementAction;

        tutorial.RegisterTutorialStep(step4);

        tutorial.Start(this, false);
    }
}
