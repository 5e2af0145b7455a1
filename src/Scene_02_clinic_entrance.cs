/*
 * Runs the clinic entrance scene: zoom links to the corner, door and window, portals to the street
 * and corridor, and the scenes with Laura. A first click on Laura plays her turn sequence and a
 * movie, and the zoom zones and a follow-up tip then become usable. ValidateLayers runs at Start
 * and after every zoom closes, and mirrors progress from the zooms: the handle and shovel layers,
 * and the door opening once the door zoom's flag exists. The door opening leads into StopTime,
 * which freezes the snow and opens the corridor portal. The same pass also registers or resumes
 * the tutorial.
 */
using UnityEngine;

public class Scene_02_clinic_entrance : QuestScene
{
    /// <summary>
    /// Marks that the door-opening sequence has started, so ValidateLayers plays it once and
    /// restores its end state on every later pass.
    /// </summary>
    private const string GS_02_CLINIC_ENTRANCE_DOOR_OPENING = "gs_02_clinic_entrance_door_opening";

    [SerializeField] ActiveZone m_portal_01_ClinicStreet;
    [SerializeField] ActiveZone m_portal_03_Corridor;

    [SerializeField] ActiveZone m_zoneZoomCorner;
    [SerializeField] ActiveZone m_zoneZoomDoor;
    [SerializeField] ActiveZone m_zoneZoomWindow;
    
    [SerializeField] ActiveZone m_zoneFirstLauraDialog;
    [SerializeField] ActiveZone m_zoneTipAfterLauraDialog;
    [SerializeField] ActiveZone m_zoneTipAfterStopTime;

    [SerializeField] CompositionSequence m_animationOpenDoor;
    [SerializeField] CompositionSequence m_animationSnow;
    [SerializeField] CompositionSequence m_loraTurnToUs;
    [SerializeField] CompositionSequence m_loraTurnToUsIdle;
    [SerializeField] CompositionSequence m_loraTurnToUsHood;


    [SerializeField] Sprite m_layerShovelHandle;
    [SerializeField] Sprite m_layerShovel;
    [SerializeField] Sprite m_layerShovelHandleInserted;

    [SerializeField] CompositionElement m_houseLights;

    [SerializeField] CompositionElement m_loraWithHood;
    [SerializeField] CompositionElement m_loraWithHoodShadow;
    [SerializeField] CompositionElement m_loraTurned;
    [SerializeField] CompositionElement m_loraTurnedShadow;

    [SerializeField] CompositionSequence m_animForvardSnow1;
    [SerializeField] CompositionSequence m_animForvardSnow2;

    public const string GS_02_CLINIC_STREET_LAURA_DIALOG = "gs_02_clinic_street_laura_dialog";

    /// <summary>
    /// ShowTutorialZoomStep can revert step 3 only after AddTutorial has assigned this field.
    /// </summary>
    Tutorial tutorial;
    TutorialStep step1;
    TutorialStep step3;


    public override void Awake()
    {
        base.Awake();
        CreateZoomLink(m_zoneZoomCorner, "02_zoom_corner");
        CreateZoomLink(m_zoneZoomDoor, "02_zoom_door");
        CreateZoomLink(m_zoneZoomWindow, "02_zoom_window");
        CreateLevelLink(m_portal_01_ClinicStreet, "01_clinic_street", Cursor.Type.MoveDown);
        CreateLevelLink(m_portal_03_Corridor, "03_corridor", Cursor.Type.MoveUp);
        // The zoom zones stay hidden until the first Laura dialog, and the corridor portal stays
        // hidden until StopTime runs.
        m_zoneZoomCorner.Hide();
        m_zoneZoomDoor.Hide();
        m_zoneZoomWindow.Hide();
        m_animationOpenDoor.Stop();
        m_loraTurnToUs.StopAndHide();
        m_loraTurnToUsHood.StopAndHide();
        m_loraTurnToUsIdle.StopAndHide();
        m_layerShovelHandleInserted.Hide();
        m_loraTurned.Hide();
        m_loraTurnedShadow.Hide();
        m_portal_03_Corridor.Hide();
        m_zoneTipAfterLauraDialog.Hide();
        m_zoneTipAfterStopTime.Hide();

        ShowTipOnClick(m_zoneTipAfterLauraDialog, "02_click_laura_after_talk_with_her", "02_click_laura_after_talk_with_her1", "02_click_laura_after_talk_with_her2", "02_click_laura_after_talk_with_her3");
        ShowTipOnClick(m_zoneTipAfterStopTime, "02_click_laura_after_stop_time");
    }

    public override void Start()
    {
        base.Start();

        AudioSystem.StopInternoise();

        AddTriggerTask(m_zoneFirstLauraDialog, (Task task) =>
                                                {
                                                    // These zones are revealed before the task.complete
                                                    // check, so both the fresh and the restored paths
                                                    // unlock the three zooms.
                                                    m_zoneFirstLauraDialog.Hide();
                                                    m_loraWithHood.Hide();
                                                    m_loraWithHoodShadow.Hide();                                                    
                                                    m_zoneZoomCorner.Show();
                                                    m_zoneZoomDoor.Show();
                                                    m_zoneZoomWindow.Show();

                                                   
                                                    if (!task.complete)
                                                    {
                                                        // The input blocker covers Laura's turn sequence and
                                                        // is lifted in its finish handler before the movie
                                                        // starts.
                                                        m_inputBlocker.Show();
                                                        PlayAnimWithSound(m_loraTurnToUsHood, m_sounds["lora_turn"], false).onFinish +=
                                                        (a) =>
                                                        {
                                                            m_inputBlocker.Hide();
                                                            m_loraTurnToUsHood.Hide();
                                                            
                                                            // The start callback begins the matching voice, and
                                                            // the voice is stopped when the movie finishes;
                                                            // onFinish is assigned with =, so it replaces any
                                                            // handler already on the returned movie object.
                                                            PlayMovie("02_lora_hood", 31, "02_lora_hood.srt", () =>
                                                            {
                                                                PlayVoice(m_sounds["02_lora_hood"]);
                                                            }).onFinish = () =>
                                                                            {
                                                                                StopVoice(m_sounds["02_lora_hood"]);
                                                                                m_loraTurned.Show();
                                                                                m_loraTurnedShadow.Show();

                                                                                // After the movie, the tip, the dialog flag and the
                                                                                // follow-up tip zone wait on AddTimer with 1, while
                                                                                // the tutorial's zoom step is revealed immediately.
                                                                                AddTimer(1, (timer) =>
                                                                                {
                                                                                    ShowTip("02_after_monolog_laura", true);

                                                                                    GameState.Set(GS_02_CLINIC_STREET_LAURA_DIALOG, true);
                                                                                    m_zoneTipAfterLauraDialog.Show();
                                                                                });

                                                                                ShowTutorialZoomStep();
                                                                            };
                                                          
                                                            
                                                        };
                                                    }
                                                    else
                                                    {
                                                        // The restored path runs no movie or timer: the
                                                        // turned Laura and the tip zone are shown directly,
                                                        // and the dialog flag is not set here.
                                                        m_loraTurned.Show();
                                                        m_loraTurnedShadow.Show();
                                                        m_zoneTipAfterLauraDialog.Show();
                                                    }

                                                }, Cursor.Type.Zoom);

        // Runs after the trigger task is added, so state left by the zooms and other levels is
        // applied on entry.
        ValidateLayers();
    }

    /// <summary>
    /// The first call, when SetIfNot on the dialog-played flag returns true, chains the Laura
    /// dialogue movie and then the stop-time movie, and applies the frozen state only after both.
    /// Every later call applies that state at once. Both paths stop the three snow sequences, show
    /// the corridor portal, hide the house lights and swap the after-dialog tip zone for the
    /// after-stop-time one.
    /// </summary>
    void StopTime()
    {
        if (GameState.SetIfNot("02_clinic_entrance_time_freze_dialog_played"))
        {
            PlayMovie("02_lora_dialogue", 20, "02_lora_dialogue_2.srt", () =>
            {
                PlayVoice(m_sounds["02_lora_dialogue"]);
            }).onFinish = () =>
                            {
                                StopVoice(m_sounds["02_lora_dialogue"]);
                                PlayMovie("02_stop_time", 14, () =>
                                {
                                    PlaySound(m_sounds["02_stop_time"], false);
                                }).onFinish += () =>
                                                {
                                                    IngamePanel.m_inventoryWasVisible = true;
                                                    // The sound started from the stop-time movie's start
                                                    // callback is stopped when that movie ends.
                                                    StopSound(m_sounds["02_stop_time"]);
                                                    m_animationSnow.Stop();
                                                    m_animForvardSnow1.Stop();
                                                    m_animForvardSnow2.Stop();
                                                    m_portal_03_Corridor.Show();
                                                    m_zoneTipAfterLauraDialog.Hide();
                                                    m_zoneTipAfterStopTime.Show();
                                                    m_houseLights.Hide();
                                                    ShowTip("02_after_movie_stop_time", true);
                                                };
                            };
        }
        else
        {
            m_animationSnow.Stop();
            m_animForvardSnow1.Stop();
            m_animForvardSnow2.Stop();
            m_portal_03_Corridor.Show();
            m_houseLights.Hide();
            m_zoneTipAfterLauraDialog.Hide();
            m_zoneTipAfterStopTime.Show();
        }       
    }

    public override void OnZoomClose(ZoomScene zoom)
    {
        base.OnZoomClose(zoom);
        ValidateLayers();
    }

    /// <summary>
    /// Each check only changes layers for flags that already exist, so the method can run on every
    /// zoom close; the door branch plays its sequence only once because
    /// GS_02_CLINIC_ENTRANCE_DOOR_OPENING guards it.
    /// </summary>
    void ValidateLayers()
    {
        // The handle layer here is hidden as soon as Tools.Have reports 02_handle.
        if(Tools.Have("02_handle"))
        {
            m_layerShovelHandle.Hide();
        }

        if (GameState.Has("02_zoom_corner_handle_inserted"))
        {
            m_layerShovelHandleInserted.Show();
        }

        // This check comes after the inserted-handle branch, so when both corner flags exist the
        // inserted handle is shown and then hidden again.
        if (GameState.Has("02_zoom_corner_showel_found"))
        {
            m_layerShovelHandleInserted.Hide();
            m_layerShovel.Hide();
        }

        // Scene_02_zoom_door sets this flag when the saw is applied.
        if (GameState.Has(Scene_02_zoom_door.GS_02_ZOOM_DOOR_OPEN_DOOR))
        {
            // On the first pass the door sequence plays, then Laura's turn, and StopTime runs from
            // that finish handler. Later passes set the end state directly and call StopTime,
            // which plays its movies only once.
            if (GameState.SetIfNot(GS_02_CLINIC_ENTRANCE_DOOR_OPENING))
            {
                PlayAnimWithSound(m_animationOpenDoor, m_sounds["door_open"], false).onFinish += (finish) =>
                     {                        
                         m_zoneZoomDoor.Hide();
                         m_loraTurned.Hide();
                         m_loraTurnedShadow.Hide();
                         m_loraTurnToUs.ShowAndPlay();
                         m_loraTurnToUs.onFinish += (a) =>
                                                    {
                                                        StopTime();
                                                        m_loraTurnToUs.Hide();
                                                        m_loraTurnToUsIdle.ShowAndPlay();                                                        
                                                    };
                     };
            }
            else
            {
                m_zoneZoomDoor.Hide();
                m_animationSnow.Stop();
                m_animForvardSnow1.Stop();
                m_animForvardSnow2.Stop();
                m_loraTurned.Hide();
                m_loraTurnedShadow.Hide();
                m_loraTurnToUsIdle.ShowAndPlay();
                m_zoneTipAfterLauraDialog.Hide();
                // The door sequence is set with Rewind(true) instead of being played again.
                m_animationOpenDoor.Rewind(true);
                StopTime();
            }
        }

        // Once the 05_tim_room level is marked visited, Laura's idle sequence is stopped and
        // hidden, which overrides the ShowAndPlay in the door branch above.
        if(GameState.Has("05_tim_room" + Scene.Suffix._visited))
        {
            m_loraTurnToUsIdle.StopAndHide();
        }

        // Called on every validate; the tutorial steps are registered only once.
        AddTutorial();
    }

    /// <summary>
    /// Returns early when game info is being collected, when the tutorial is complete or when its
    /// current step is below 1. The first call that gets past this check builds steps 1 and 3,
    /// wires each to a click on its zone, hides step 3 and registers both. Later calls only restart
    /// the tutorial on this screen.
    /// </summary>
    void AddTutorial()
    {
        if(GlobalHint.NeedCollectGameInfo || Tutorial.isComplete || Tutorial.currentStep < 1) return;
        tutorial = Tutorial.instance;
        // Once the steps are registered, a validate only brings the tutorial back to this screen.
        if (step1 != null) { tutorial.Start(this, false); return; }

        // The fields step1 and step3 hold the registered steps.
        step1 = new TutorialStep
        {
            number = 1, actionText = "02_can_talk_click",
            text = "02_can_talk",
            position = new Vector2(1315, 525), screen = this,
            arrowsPos = new System.Collections.Generic.List<Vector2>{m_zoneFirstLauraDialog.globalPos},
            availableObjects = new System.Collections.Generic.HashSet<TutorialStep.TutorialActionObject>{ new TutorialStep.TutorialActionObject {alredyUsed = false, displayAction = TutorialStep.DisplayAction.Hide, stepAction = TutorialStep.StepAction.Complete, element = m_zoneFirstLauraDialog } }
        };

        // Step 3 points at the window zoom and stays hidden until ShowTutorialZoomStep reverts it
        // after Laura's first movie.
        step3 = new TutorialStep
        {
            number = 3, actionText = "02_can_zoom_click",
            text = "02_can_zoom",
            position = new Vector2(1087, 543), screen = this,
            arrowsPos = new System.Collections.Generic.List<Vector2> { m_zoneZoomWindow.globalPos },
            availableObjects = new System.Collections.Generic.HashSet<TutorialStep.TutorialActionObject> { new TutorialStep.TutorialActionObject { alredyUsed = false, displayAction = TutorialStep.DisplayAction.Hide, stepAction = TutorialStep.StepAction.Complete, element = m_zoneZoomWindow } }
        };
     

         // Clicks on the Laura zone and the window zone are forwarded to their steps, whose action
         // objects use StepAction.Complete with DisplayAction.Hide.
         m_zoneFirstLauraDialog.onMouseClick += step1.OnElementAction;
         tutorial.HideStep(step3);
         m_zoneZoomWindow.onMouseClick += step3.OnElementAction;
         tutorial.RegisterTutorialStep(step1);
         tutorial.RegisterTutorialStep(step3);
         tutorial.Start(this, false);
    }

    void ShowTutorialZoomStep()
    {
        // Checking tutorial for null makes this a no-op when AddTutorial returned before assigning
        // it.
        if (!Tutorial.isComplete && tutorial != null)
        {
            tutorial.RevertStep(3);
        }
    }
}
