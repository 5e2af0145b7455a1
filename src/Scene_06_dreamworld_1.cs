/*
 * Runs the first dreamworld hub, whose layers and portals show the progress made in its zooms,
 * minigames and the TV level. Awake hides the portals and zoom links, leaving Benny's zone to
 * start things. Benny's trigger then reveals the bell, curtain and hole zooms, the TV portal and
 * the three beholder hide zones. ValidateLayers turns GameState flags into visible layers and
 * portals. It runs at the end of Start and again after every zoom closes. After the Benny movie,
 * or at once when that task is already complete, a two-step beholder tutorial may be registered.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scene_06_dreamworld_1 : QuestScene
{

    [SerializeField] private ActiveZone m_portal_06_mg_platforms;
    [SerializeField] private ActiveZone m_portal_07_tv;
    [SerializeField] private ActiveZone m_portal_08_Dreamworld_2;
    [SerializeField] private ActiveZone m_portal_08_Dreamworld_2_Green;
    [SerializeField] private ActiveZone m_portal_13_Dreamworld_3;
    [SerializeField] private Sprite m_layerRope;
    [SerializeField] private Sprite m_layerLever;
    [SerializeField] private Sprite m_layerHoleClosed;
    [SerializeField] private Sprite m_layerHoleOpened;
    [SerializeField] private Sprite m_layerMask;
    [SerializeField] private Sprite m_layerRing;
    [SerializeField] private Sprite m_layerTvPanelMissing;
    [SerializeField] private Sprite m_layerRope2;
    [SerializeField] private CompositionElement m_layerTvNotWork;
    [SerializeField] private CompositionElement m_layerBell;
    [SerializeField] private CompositionElement m_layerMaskShadow1;
    [SerializeField] private CompositionElement m_layerMaskShadow2;
    [SerializeField] private CompositionSequence m_leftCurtainMove;
    [SerializeField] private CompositionSequence m_rightCurtainMove;
    [SerializeField] private CompositionSequence m_tvNoise;
    [SerializeField] private CompositionSequence m_tvWork;
    [SerializeField] private CompositionSequence m_platformsWrong;
    [SerializeField] private CompositionSequence m_platformsCorrect;
    [SerializeField] private CompositionSequence m_bennyIdle;
    [SerializeField] private CompositionElement m_beholder1hide;
    [SerializeField] private CompositionElement m_beholder1come;
    [SerializeField] private CompositionElement m_beholder1idle;
    [SerializeField] private CompositionElement m_beholder3hide;
    [SerializeField] private CompositionElement m_beholder3come;
    [SerializeField] private CompositionElement m_beholder3idle;
    [SerializeField] private ActiveZone m_zoneBeholder1hide;
    [SerializeField] private ActiveZone m_zoneBeholder1idle;
    [SerializeField] private ActiveZone m_zoneBeholder3hide;
    [SerializeField] private ActiveZone m_zoneBeholder3idle;
    [SerializeField] private Sprite m_come2;
    [SerializeField] private Sprite m_hide2;
    [SerializeField] private Sprite m_idle2;
    [SerializeField] private ActiveZone m_zoneBeholder2Hide;
    [SerializeField] private ActiveZone m_zoneBeholder2Idle;
    [SerializeField] private ActiveZone m_zoneBenny;
    [SerializeField] private ActiveZone m_zoneZoomBell;
    [SerializeField] private ActiveZone m_zoneZoomCurtain;
    [SerializeField] private ActiveZone m_zoneZoomHole;
    [SerializeField] private ActiveZone m_zoneZoomChessBoard;

    /// <summary>
    /// This is set only by AddTutorial, and the two steps are the objects whose OnElementAction
    /// handlers are attached to the beholder zones.
    /// </summary>
    private Tutorial tutorial;
    TutorialStep step9;
    TutorialStep step10;

    public override void Awake()
    {
        base.Awake();

        m_portal_08_Dreamworld_2.Hide();
        m_portal_08_Dreamworld_2_Green.Hide();
        m_portal_13_Dreamworld_3.Hide();
        m_portal_06_mg_platforms.Hide();
        m_zoneZoomChessBoard.Hide();
        m_zoneZoomHole.Hide();
        m_zoneZoomCurtain.Hide();
        m_zoneZoomBell.Hide();
        m_portal_07_tv.Hide();

        m_layerBell.Hide();
        m_layerLever.Hide();
        m_layerHoleOpened.Hide();
        m_layerRing.Hide();
        m_layerRope2.Hide();

        m_zoneBeholder1hide.Hide();
        m_zoneBeholder3hide.Hide();
        m_zoneBeholder2Hide.Hide();

        m_leftCurtainMove.Stop();
        m_rightCurtainMove.Stop();

        m_tvNoise.StopAndHide();
        m_platformsCorrect.StopAndHide();
    }

    public override void Start()
    {
        base.Start();

        AudioSystem.StopInternoise();

        // The eyes are numbered 1 to 3 under this scene's name, and the count of 3 passed below
        // matches these three registrations.
        Beholder.AddBeholderEye(this.name, 1, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);
        Beholder.AddBeholderEye(this.name, 2, m_zoneBeholder2Hide, m_hide2, m_come2, m_zoneBeholder2Idle, m_idle2);
        Beholder.AddBeholderEye(this.name, 3, m_zoneBeholder3hide, m_beholder3hide, m_beholder3come, m_zoneBeholder3idle, m_beholder3idle);
        Beholder.SetLevelBeholdersCount(this.name, 3);

        CreateZoomLink(m_zoneZoomBell, "06_zoom_bell");
        CreateZoomLink(m_zoneZoomCurtain, "06_zoom_curtain");
        CreateZoomLink(m_zoneZoomHole, "06_zoom_hole");
        CreateFSZoomLink(m_zoneZoomChessBoard, "06_zoom_chess_board", Cursor.Type.MoveUp);

        // Links are wired here for all portals, although most stay hidden until ValidateLayers or
        // the Benny trigger shows them.
        CreateMGLink(m_portal_06_mg_platforms, "06_mg_platforms");
        CreateLevelLink(m_portal_07_tv, "07_tv");
        CreateLevelLink(m_portal_08_Dreamworld_2, "08_dreamworld_2");
        CreateLevelLink(m_portal_08_Dreamworld_2_Green, "08_dreamworld_2_green");
        CreateLevelLink(m_portal_13_Dreamworld_3, "13_dreamworld_3");

        // The reveals run every time this callback does. The movie, tip and tutorial path runs
        // only when the task is not complete. The completed branch hides Benny and the TV
        // animation directly and registers the tutorial without the movie.
        AddTriggerTask(m_zoneBenny, task =>
        {
            m_zoneBenny.Hide();
            m_zoneZoomHole.Show();
            m_zoneZoomCurtain.Show();
            m_zoneZoomBell.Show();
            m_portal_07_tv.Show();

            m_zoneBeholder2Hide.Show();
            m_zoneBeholder1hide.Show();
            m_zoneBeholder3hide.Show();

            if (!task.complete)
            {
                var movie = PlayMovie("06_benny", 6.2f, () =>
                {
                    PlaySound(m_sounds["06_benny"]);
                });
                movie.onFinish += () =>
                {
                    StopSound(m_sounds["06_benny"]);
                    ShowTip("06_after_benny_ran_away");
                    m_bennyIdle.StopAndHide();
                    m_tvWork.StopAndHide();

                    AddTutorial();
                };
            }
            else
            {
                m_bennyIdle.Hide();
                m_tvWork.StopAndHide();
                AddTutorial();
            }
        }, Cursor.Type.HandAnimated);

        // This applies saved progress flags once all links and triggers are in place.
        this.ValidateLayers();
    }

    protected override void OnFirstVisit ()
    {
        base.OnFirstVisit();
        ShowTip("06_first_visit");
    }

    public override void OnZoomClose (ZoomScene zoom)
    {
        base.OnZoomClose(zoom);
        // Reading the flags again here is what makes a bell hung or a mask taken inside a zoom
        // show up in this scene as soon as the zoom closes.
        ValidateLayers();
    }

    /// <summary>
    /// Checks each progress flag in a fixed order, and later checks can undo earlier ones. For
    /// example, hatch_opened hides the ring shown by ring_inserted, tv_work stops the noise started
    /// by socket_ready, and chip_found swaps the portal shown by find_ches for its green version.
    /// </summary>
    void ValidateLayers()
    {
        if (GameState.Has("06_zoom_bell_hung"))
        {
            this.m_layerBell.Show();
        }

        if (GameState.Has("06_zoom_hole_mask_found"))
        {
            this.m_layerMask.Hide();
        }

        if (GameState.Has("06_zoom_hole_ring_inserted"))
        {
            this.m_layerRing.Show();
        }

        if (GameState.Has("06_zoom_hole_hatch_opened"))
        {
            this.m_layerRing.Hide();
            this.m_layerHoleClosed.Hide();
            this.m_layerHoleOpened.Show();
        }

        if (GameState.Has("06_zoom_bell_rang"))
        {
            // The opening flag is set before ZoomOut, so the curtain animation plays only once. On
            // any later pass the else branch sets the same layers and shows the platforms portal
            // without animating, rewinding the sequence instead.
            if (!GameState.Has("06_right_curtain_opening"))
            {
                GameState.Set("06_right_curtain_opening");
                ZoomOut(() =>
                {
                    this.m_layerMaskShadow1.Hide();
                    this.m_layerMaskShadow2.Hide();
                    this.m_layerBell.Show();

                    PlayAnimWithSound(m_rightCurtainMove, m_sounds["right_curtain_open"]).onFinish = a =>
                    {
                        // The platforms minigame portal appears only after the curtain has
                        // finished opening.
                        m_portal_06_mg_platforms.Show();
                    };
                });
            }
            else
            {
                this.m_layerMaskShadow1.Hide();
                this.m_layerMaskShadow2.Hide();
                this.m_layerBell.Show();
                m_rightCurtainMove.Rewind(true);
                m_portal_06_mg_platforms.Show();
            }
        }

        // Between applying the locket and opening the curtain, the rope layer is swapped for its
        // second version. Once the curtain flag exists, this case no longer applies.
        if (GameState.Has("06_zoom_curtain_apply_locket") && !GameState.Has("gs_06_zoom_curtain_open_curtain"))
        {
            this.m_layerRope.Hide();
            this.m_layerRope2.Show();
        }

        if (GameState.Has("gs_06_zoom_curtain_open_curtain"))
        {
            // This follows the same one-shot pattern as the right curtain: the first pass zooms
            // out and animates, then shows the chess board zoom, and later passes show that zoom
            // at once.
            if (!GameState.Has("06_left_curtain_opening"))
            {
                GameState.Set("06_left_curtain_opening");
                ZoomOut(() =>
                {
                    this.m_layerRope.Hide();
                    this.m_layerRope2.Hide();

                    PlayAnimWithSound(m_leftCurtainMove, m_sounds["left_curtain_open"]).onFinish = a =>
                    {
                        m_zoneZoomChessBoard.Show();
                    };
                });
            }
            else
            {
                m_zoneZoomChessBoard.Show();
                this.m_layerRope.Hide();
                m_leftCurtainMove.Rewind(true);
            }
        }

        if (GameState.Has("06_zoom_handle_inserted"))
        {
            this.m_layerLever.Show();
        }

        if (GameState.Has("06_mg_platforms_complete"))
        {
            this.m_platformsWrong.StopAndHide();
            this.m_platformsCorrect.ShowAndPlay();
        }

        // This is checked after the curtain block, so a finished chess game hides the chess zoom
        // the curtain block just showed and exposes the portal to dreamworld 3 instead.
        if (GameState.Has("06_mg_chess_complete"))
        {
            m_zoneZoomChessBoard.Hide();
            this.m_portal_13_Dreamworld_3.Show();
        }

        if (GameState.Has("07_zoom_wire_socket_ready"))
        {
            this.m_layerTvNotWork.Hide();
            this.m_tvNoise.ShowAndPlay();
        }

        if (GameState.Has("07_zoom_panel_inserted"))
        {
            this.m_layerTvPanelMissing.Hide();
        }

        // When the TV works, the noise is stopped even if the socket check above just started it,
        // so the working animation replaces it.
        if (GameState.Has("07_tv_work"))
        {
            this.m_layerTvNotWork.Hide();
            this.m_tvNoise.StopAndHide();
            this.m_tvWork.ShowAndPlay();
        }

        if (GameState.Has("06_mg_platforms_find_ches"))
        {
            this.m_portal_06_mg_platforms.Hide();
            this.m_portal_08_Dreamworld_2.Show();
        }

        // This comes after the find_ches check, so the green portal replaces the one just shown
        // there. With chip_found alone, the green portal is still shown.
        if (GameState.Has("18_zoom_road_chip_found"))
        {
            this.m_portal_08_Dreamworld_2.Hide();
            this.m_portal_08_Dreamworld_2_Green.Show();
        }
    }

    private void AddTutorial()
    {
        // The tutorial is skipped when game info is being collected, when it is already complete,
        // or when its current step is beyond 15.
        if (GlobalHint.NeedCollectGameInfo || Tutorial.isComplete || Tutorial.currentStep > 15)
            return;
        
        this.tutorial = Tutorial.instance;

        // Step 9 puts its arrow at the first beholder's hidden zone, offset by (-10, -60) from
        // that zone's global position. The text box sits at x 1640 minus UI.leftSide and y 540.
        step9 = new TutorialStep {
            number = 9,
            actionText = "06_beholder_click",
            text = "06_beholder",
            position = new Vector2 (1640f - UI.leftSide, 540f),
            arrowsPos = new List<Vector2> () { m_zoneBeholder1hide.globalPos + new Vector2 (-10f, -60f) },
            screen = this,
            availableObjects = new HashSet<TutorialStep.TutorialActionObject> () {
                new TutorialStep.TutorialActionObject () {
                    alredyUsed =  false,
                    displayAction = TutorialStep.DisplayAction.None,
                    stepAction = TutorialStep.StepAction.AcivateAllResponders,
                    element = this.m_zoneBeholder1hide
                }
            }
        };

        // Step 10 targets the revealed eye's idle zone. Its arrow uses an x offset of -20 instead
        // of -10, and its action object uses DisplayAction.Hide instead of None.
        step10 = new TutorialStep {
            number =10,
            actionText = "06_beholder_revealed_click",
            text = "06_beholder_revealed",
            position = new Vector2 (1640f - UI.leftSide, 540f),
            arrowsPos = new List<Vector2> () { m_zoneBeholder1hide.globalPos + new Vector2 (-20f, -60f) },
            screen = this,
            availableObjects = new HashSet<TutorialStep.TutorialActionObject> () {
                new TutorialStep.TutorialActionObject() {
                    alredyUsed =  false,
                    displayAction = TutorialStep.DisplayAction.Hide,
                    stepAction = TutorialStep.StepAction.AcivateAllResponders,
                    element = this.m_zoneBeholder1idle
                }
            }
        };

        // Clicks on the two beholder zones are forwarded to the steps. The Benny zone is added to
        // the tutorial's available responders before both steps are registered and the tutorial is
        // started.
        this.m_zoneBeholder1hide.onMouseClick += this.step9.OnElementAction;
        this.m_zoneBeholder1idle.onMouseClick += this.step10.OnElementAction;

        tutorial.availablesResponders.Add(m_zoneBenny);

        tutorial.RegisterTutorialStep(step9);
        tutorial.RegisterTutorialStep(step10);
        tutorial.Start (this, false);
    }
}
