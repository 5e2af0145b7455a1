/*
 * Runs the gutter close-up. Finding the crowbar reveals the shovel zone. Applying the shovel sets
 * "11_mill_street_wheel_spinning", clears the trash and starts the water. Once the water runs, the
 * zoom disables itself only if eye 23, registered here, has already been found. Otherwise,
 * clicking the eye's idle zone after the shovel task completes disables it.
 */
using UnityEngine;

public class Scene_11_zoom_gutter : ZoomSceneWide
{
    [SerializeField] private ActiveZone m_zoneApplyShovel;    
    [SerializeField] private ActiveZone m_zoneFindCrowbar;
    [SerializeField] private ActiveZone m_zoneBeholderHide;
    [SerializeField] private ActiveZone m_zoneBeholderIdle;

    [SerializeField] private CompositionElement m_layerCrowbar;
    [SerializeField] private CompositionElement m_layerCrowbarMask;
    [SerializeField] private CompositionElement m_layerCrowbarShadow;
    [SerializeField] private CompositionElement m_beholderHide;
    [SerializeField] private CompositionElement m_beholderCome;
    [SerializeField] private CompositionElement m_beholderIdle;
    [SerializeField] private CompositionSequence m_animClearTrash;
    [SerializeField] private CompositionSequence m_animWaterStop;
    [SerializeField] private CompositionSequence m_animWaterRun;

    /// <summary>
    /// The shovel zone starts hidden and is shown by the crowbar task's callback or by the
    /// composite below.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        m_animClearTrash.StopAndHide();
        m_animWaterRun.StopAndHide();
        m_zoneApplyShovel.Hide();
        ShowTipOnClick(m_zoneApplyShovel, "11_zoom_gutter_trash_click", "11_zoom_gutter_trash_click1", "11_zoom_gutter_trash_click2");
    }

    public override void Start()
    {
        base.Start();

        Beholder.AddBeholderEye(name, 23, m_zoneBeholderHide,
                                m_beholderHide, m_beholderCome, m_zoneBeholderIdle, m_beholderIdle);

        FindToolTask findCrowbar = AddFindToolTask("11_crowbar", m_layerCrowbar.gameObject, m_zoneFindCrowbar, delegate(Task task)
                       {
                           m_layerCrowbarMask.Hide();
                           m_layerCrowbarShadow.Hide();
                           m_zoneApplyShovel.Show();
                       });

        // The flag is set before any animation runs and on both branches, so the mill street's
        // ValidateLayers and DoUpdate pick it up once this zoom closes.
        ApplyToolTask apply = AddApplyToolTask("12_shovel", m_zoneApplyShovel, delegate(Task task)
        {
            GameState.Set("11_mill_street_wheel_spinning");
            
            if (task.complete == false)
            {
                PlaySound(m_sounds["apply_spade"]);
                m_animWaterStop.Hide();
                m_animClearTrash.ShowAndPlay();
                // The running water starts only after the trash animation finishes. The zoom is
                // then disabled only if eye 23 is already found.
                m_animClearTrash.onFinish += delegate(CompositionSequence a)
                {
                    m_animWaterRun.ShowAndPlay();
                    if (Beholder.IsFindBeholder(23))
                    {
                        DisableAt(ZoomDisablingTime);
                    }
                };
            }
            else
            {
                m_animWaterStop.Hide();
                m_animWaterRun.ShowAndPlay();
                if (Beholder.IsFindBeholder(23))
                {
                    DisableAt(ZoomDisablingTime);
                }
            }
        }, false);

        // A composite of the crowbar task alone. Its onComplete shows the shovel zone, just as the
        // crowbar callback does.
        CompositeTask compositeTask = MakeCompositeTask("comp_task", findCrowbar);
        compositeTask.onComplete += delegate(Task a)
        {
            m_zoneApplyShovel.Show();
        };
        // Clicking the eye's idle zone disables the zoom only once the shovel task is complete.
        m_zoneBeholderIdle.onMouseClick += delegate(MouseResponder click)
        {
            if (apply.complete)
            {
                DisableAt(ZoomDisablingTime);
            }
        };
    }
}
