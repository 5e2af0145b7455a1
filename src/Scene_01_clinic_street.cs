/*
 * Runs the first street location. Awake links the zoom zones and the entrance portal, and hides
 * the layers that only appear later. Start and every zoom close call ValidateLayers, which reads
 * GameState flags and switches the door, hole, handle and Laura sprites and animations to match
 * story progress. It plays the door-opening animation with its sound only the first time, and
 * rewinds it after that. ValidateLayers ends by calling AddTutorial, which builds tutorial steps 0
 * and 6, plus step 7 when the car key is held, and routes the entrance portal and hint button
 * clicks into them.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scene_01_clinic_street : QuestScene
{
    /// <summary>
    /// Set just before the door animation first plays, so later validations rewind the animation
    /// instead of replaying it with its sound.
    /// </summary>
    private const string GS_01_CLINIC_STREET_OPENING_DOOR = "gs_01_clinic_street_opening_door";

    [SerializeField] private Sprite m_layerLauraFirst;
    [SerializeField] private Sprite m_layerLauraSecond;
    [SerializeField] private Sprite m_layerLauraTurned;
    [SerializeField] private Sprite m_layerDoorClose;
    [SerializeField] private Sprite m_layerDoorOpen;
    [SerializeField] private Sprite m_layerHole;
    [SerializeField] private Sprite m_layerHandle;

    [SerializeField] private ActiveZone m_zoneZoomCar;
    [SerializeField] private ActiveZone m_zoneZoomSnow;
    [SerializeField] private ActiveZone m_zoneTip;
    [SerializeField] private ActiveZone m_portal_02_entrance;

    [SerializeField] private CompositionSequence m_animationOpenDoor;
    [SerializeField] private CompositionSequence m_animationLightCar;
    [SerializeField] private CompositionSequence m_animationSky;
    [SerializeField] private CompositionSequence m_animationSnow;

    public override void Awake()
    {
        base.Awake();

        CreateZoomLink(m_zoneZoomCar, "01_zoom_car");
        CreateZoomLink(m_zoneZoomSnow, "01_zoom_snow");

        CreateLevelLink(m_portal_02_entrance, "02_clinic_entrance");

        // The scene starts in its earliest state: door closed, no hole, first Laura sprite.
        // ValidateLayers then reveals whatever the saved flags require.
        m_animationOpenDoor.Stop();
        m_layerDoorOpen.Hide();
        m_layerHole.Hide();
        m_layerLauraSecond.Hide();
        m_layerLauraTurned.gameObject.SetActive(false);
    }

    /// <summary>
    /// Holds the shared Tutorial.instance once AddTutorial gets past its early returns.
    /// </summary>
    private Tutorial tutorial;

    private TutorialStep step0;
    private TutorialStep step7;

    public override void Start()
    {
        base.Start();

        AudioSystem.StopInternoise();

        ValidateLayers();

        // The sign's tips depend on whether the Laura dialog flag is already set.
        if (GameState.Has("gs_02_clinic_street_laura_dialog"))
        {
            ShowTipOnClick(m_zoneTip, "01_click_sign_after_dialog_laura1", "01_click_sign_after_dialog_laura2");
        }
        else
        {
            ShowTipOnClick(m_zoneTip, "01_click_sign_before_dialog_laura", "01_click_sign_before_dialog_laura1", "01_click_sign_before_dialog_laura2");
        }
    }

    public override void OnZoomClose(ZoomScene zoom)
    {
        // A zoom scene may set flags this scene reads, so the layers are checked again on return.
        base.OnZoomClose(zoom);

        ValidateLayers();
    }

    /// <summary>
    /// Each check only shows or advances layers and never returns them to the Awake state, so
    /// repeated calls after zooms keep the scene consistent. A later check can override an earlier
    /// one. For example, with both the Laura dialog and time-freeze flags set, 117 shows the second
    /// sprite, 123 hides it again, and 125 enables the turned object.
    /// </summary>
    public void ValidateLayers()
    {
        if (GameState.Has("01_zoom_snow_hole_digged"))
        {
            m_layerHole.Show();
        }

        // Once the door zoom has opened the door, the car light, sky and snow animations are
        // stopped and the open-door sprite replaces the closed one.
        if (GameState.Has(Scene_02_zoom_door.GS_02_ZOOM_DOOR_OPEN_DOOR))
        {
            m_animationLightCar.Stop();
            m_animationSnow.Stop();
            m_animationSky.Stop();
            m_layerDoorClose.Hide();
            m_layerDoorOpen.Show();

            m_animationSnow.Pause();
        }

        if (GameState.Has("gs_02_clinic_street_laura_dialog"))
        {
            m_layerLauraSecond.Show();
            m_layerLauraFirst.Hide();
        }

        // The turned Laura is toggled through its GameObject rather than Hide/Show. It is enabled
        // after the time-freeze dialog and disabled again once 05_tim_room has its visited flag.
        if (GameState.Has("02_clinic_entrance_time_freze_dialog_played"))
        {
            m_layerLauraSecond.Hide();

            m_layerLauraTurned.gameObject.SetActive(true);

            if (GameState.Has("05_tim_room" + Suffix._visited))
            {
                m_layerLauraTurned.gameObject.SetActive(false);
            }
        }

        if (GameState.Has("02_zoom_handle_found"))
        {
            m_layerHandle.Hide();
        }

        // The one-shot flag is set before the animation starts, so a validation that runs while
        // the door is still opening takes the Rewind branch and does not start it a second time.
        if (GameState.Has("gs_01_zoom_car_open_door"))
        {
            if (!GameState.Has(GS_01_CLINIC_STREET_OPENING_DOOR))
            {
                GameState.Set(GS_01_CLINIC_STREET_OPENING_DOOR);
                PlayAnimWithSound(m_animationOpenDoor, m_sounds["open_door"], false);
            }
            else
            {
                m_animationOpenDoor.Rewind();
            }
        }

        // Runs after all layer changes, on every Start and every zoom close.
        AddTutorial();
    }

    /// <summary>
    /// Marks that no hint has been used yet, gives five hints unless game info is being collected,
    /// and shows the first-visit tip.
    /// </summary>
    protected override void OnFirstVisit()
    {
        base.OnFirstVisit();

        GameState.Set("hint_not_used");
        
        if(!GlobalHint.NeedCollectGameInfo)
        {
            IngamePanel.instance.hintsCount = 5;
        }

        ShowTip("01_first_visit", true);
    }

    /// <summary>
    /// Builds this scene's tutorial steps and starts the shared tutorial. Each step has a number,
    /// text keys, a panel position, arrow targets and the objects whose action advances it.
    /// Positions for steps 0 and 6 subtract UI.leftSide from x, while step 7 uses fixed
    /// coordinates. Returns early when game info is being collected, the tutorial is complete, or
    /// its current step is above 9.
    /// </summary>
    private void AddTutorial()
    {
        Debug.Log(Tutorial.currentStep);

        // если идет сбор информации, то туториал НЕ нужен
        if ( GlobalHint.NeedCollectGameInfo ) return;
        // если туториал пройден, то всё
        if (Tutorial.isComplete || Tutorial.currentStep > 9) return; 

        tutorial = Tutorial.instance;

        TutorialStep step0, step6;
      
        // Step 0 is completed by clicking the entrance portal. Its OnElementAction is subscribed
        // to the portal's click event below.
        step0 = new TutorialStep
        {
            number = 0,
                   actionText = "01_can_move_click",
                   text = "01_can_move",
                   position = new Vector2(1600 - UI.leftSide, 525),
                   screen = this,
                   arrowsPos = new List<Vector2>
                   {
                       new Vector2(1100 - UI.leftSide, 515),
                       new Vector2(1800 - UI.leftSide, 100),
                   },
                   availableObjects = new HashSet<TutorialStep.TutorialActionObject>
                   {
                       new TutorialStep.TutorialActionObject()
                       {
                           alredyUsed = false,
                          displayAction = TutorialStep.DisplayAction.Hide,
                          stepAction = TutorialStep.StepAction.Complete,
                          element = m_portal_02_entrance
                       }
                   },

        }; 

        // Step 6 targets the hint button, and its action activates all responders instead of
        // completing. When it starts, it clears the hint cooldown.
        step6 = new TutorialStep
        {
            number = 6,
                   actionText = "02_hint_click",
                   text = "02_hint",
                   position = new Vector2(1520 - UI.leftSide, 371),
                   screen = this,
                   arrowsPos = new List<Vector2>
                   {
                       IngamePanel.instance.hintButton.globalPos
                   },
                   availableObjects = new HashSet<TutorialStep.TutorialActionObject>
                   {
                       new TutorialStep.TutorialActionObject()
                       {
                           alredyUsed = false,
                          displayAction = TutorialStep.DisplayAction.Hide,
                          stepAction = TutorialStep.StepAction.AcivateAllResponders,
                          element = IngamePanel.instance.hintButton
                       }
                   },
        }; 
        step6.onStart += delegate(TutorialStep step)
        {
            IngamePanel.instance.hintCooldown = 0;
        };

        // Step 7 covers using the hint button while the car key is the active inventory tool.
        TutorialStep step7 = new TutorialStep()
        {
            number = 7,
                   actionText = "02_item_hint_click",
                   text = "02_item_hint",
                   position = new Vector2(1130, 420),
                   screen = this,
                   arrowsPos = new List<Vector2>
                   {
                       IngamePanel.instance.hintButton.globalPos
                   },
                   availableObjects = new HashSet<TutorialStep.TutorialActionObject>
                   {
                       new TutorialStep.TutorialActionObject()
                       {
                           alredyUsed = false,
                          displayAction = TutorialStep.DisplayAction.Hide,
                          stepAction = TutorialStep.StepAction.Complete,
                          element = IngamePanel.instance.hintButton
                       }
                   },
        }; 

        // The transition button is added to the responders the tutorial allows.
        tutorial.availablesResponders.Add(IngamePanel.instance.transitionButton);


        m_portal_02_entrance.onMouseClick += step0.OnElementAction;

        // This plain assignment drops any handlers already on the hint button. The lambda,
        // OnHintButton and step6.OnElementAction are then attached in that order. Step 7 advances
        // only when the active tool's name is 01_car_key.
        IngamePanel.instance.hintButton.onMouseClick = (a)=>{
            if (GenericPanel<InventoryPanel>.instance.activeTool != null && GenericPanel<InventoryPanel>.instance.activeTool.name == "01_car_key")
            {   
                step7.OnElementAction(IngamePanel.instance.hintButton);
            }
        };

        IngamePanel.instance.hintButton.onMouseClick += IngamePanel.instance.OnHintButton;
        // While step 7 runs, the inventory is locked and opened. When it finishes, the inventory
        // is unlocked and closed.
        step7.onStart +=delegate (TutorialStep step)
        {
            GenericPanel<InventoryPanel>.instance.LockInventory();
            InventoryPanel.DoOpen();

            // for close hint tip
            IngamePanel.instance.hintCooldown = 0;
        };
        step7.onFinish +=delegate (TutorialStep a)
        {
            GenericPanel<InventoryPanel>.instance.UnlockInventory();
            InventoryPanel.DoClose();
        };

        // Looks for the slot holding 01_car_key. If several slots match, the last one found is
        // used.
        InventorySlot inventorySlot = null;
        foreach (InventorySlot slot in GenericPanel<InventoryPanel>.instance.slots)
        {
            if (slot.tool != null && slot.tool.name == "01_car_key")
            {
                inventorySlot = slot;
            }
        }

        if (inventorySlot != null)
        {
            // The slot position for the arrow is read while the panel is fast-opened, and the
            // panel is fast-closed right after.
            InventoryPanel.FastOpen();
            step7.arrowsPos.Add(inventorySlot.transform.position);
            tutorial.availablesResponders.Add(inventorySlot);
            InventoryPanel.FastClose();
        }

        IngamePanel.instance.hintButton.onMouseClick += step6.OnElementAction;
        
        // Step 7 is registered only when the key is held, and it is registered before steps 0 and
        // 6.
        if(Tools.Have("01_car_key"))
        {
            tutorial.RegisterTutorialStep(step7);
        }
        tutorial.RegisterTutorialStep(step0);
        tutorial.RegisterTutorialStep(step6);
        
        tutorial.Start(this);
    }

    public override void OnLeave()
    {
        base.OnLeave();
    }
}
