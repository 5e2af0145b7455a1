/*
 * Runs the swamp scene. Awake first puts everything into its earliest quest stage. Start then
 * registers the eyes, links, trigger tasks and find tasks, and finally calls ValidateLayers, which
 * shows whatever the saved GameState flags unlock. ValidateLayers runs again each time a zoom view
 * closes, so flags set in the bridge and post zooms, or on the mill street, appear here without
 * reloading the level. The rescue movie starts once three conditions hold: the post rope is cut,
 * the rope is on the wheel and the wheel is spinning. The clock-part flag from the bridge zoom
 * ends the scene by loading another level.
 */
using UnityEngine;

public class Scene_10_swamp : QuestScene
{
    /// <summary>
    /// Movie played before "13_dreamworld_3" is loaded, once the clock part has been found in the
    /// bridge zoom.
    /// </summary>
    private const string MOVIE_18_LOAD_13 = "18_load_13";

    [SerializeField] private ActiveZone m_portal_11_mill_street;
    [SerializeField] private ActiveZone m_zoneZoomBridge;
    [SerializeField] private ActiveZone m_zoneZoomPost;
    [SerializeField] private ActiveZone m_zoneRaven;
    [SerializeField] private ActiveZone m_zoneFindPlank1;
    [SerializeField] private ActiveZone m_zoneFindPlank2;
    [SerializeField] private ActiveZone m_zoneCutsceneTim;
    [SerializeField] private ActiveZone m_zoneDialogueTimSwamp;
    [SerializeField] private ActiveZone m_zoneDialogueTimBridge;
    /// <summary>
    /// Hide and idle zones for the two eyes registered with Beholder in Start. The hide zones stay
    /// hidden until the sinking cutscene has finished, or until its task is found already complete.
    /// </summary>
    [SerializeField] private ActiveZone m_zoneBeholderHide1;
    [SerializeField] private ActiveZone m_zoneBeholderIdle1;
    [SerializeField] private ActiveZone m_zoneBeholderHide2;
    [SerializeField] private ActiveZone m_zoneBeholderIdle2;

    // слои
    [SerializeField] private Sprite m_layerPlank1;
    [SerializeField] private Sprite m_layerPlank2;
    [SerializeField] private CompositionElement m_layerRopeFront;
    [SerializeField] private CompositionElement m_layerRopeRight;
    [SerializeField] private Sprite m_layerRopeLeft;
    [SerializeField] private Sprite m_layerRopeRightCut;
    [SerializeField] private Sprite m_layerRopeLeftCut;
    [SerializeField] private Sprite m_layerRopeLeftCutAfterMovie;
    [SerializeField] private Sprite m_layerRopeOnWheel;
    [SerializeField] private Sprite m_layerDoorOpen;
    [SerializeField] private Sprite m_layerClockPart;
    [SerializeField] private Sprite m_layerLadderMask;
    
    // анимации
    [SerializeField] private CompositionSequence[] m_alongBirds;
    [SerializeField] private CompositionElement m_ravenIdle;
    [SerializeField] private CompositionElement m_waterWheel;
    [SerializeField] private CompositionSequence m_ravenFly;
    [SerializeField] private CompositionSequence m_animTimSwampIdleBefore;
    [SerializeField] private CompositionSequence m_animTimSwampIdleAfter;
    [SerializeField] private CompositionSequence m_animTimBridgeIdle;
    [SerializeField] private CompositionElement m_beholderHide1;
    [SerializeField] private CompositionElement m_beholderCome1;
    [SerializeField] private CompositionElement m_beholderIdle1;
    [SerializeField] private CompositionElement m_beholderHide2;
    [SerializeField] private CompositionElement m_beholderCome2;
    [SerializeField] private CompositionElement m_beholderIdle2;

    /// <summary>
    /// Resets the scene to its earliest stage. Start and ValidateLayers only ever show what saved
    /// flags unlock, so anything not hidden here would stay visible whatever the progress.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        m_zoneDialogueTimBridge.Hide();
        m_animTimSwampIdleAfter.StopAndHide();
        m_animTimBridgeIdle.StopAndHide();

        m_ravenFly.StopAndHide();
        m_waterWheel.paused = true;

        m_layerRopeRightCut.Hide();
        m_layerRopeLeftCut.Hide();
        m_layerRopeLeftCutAfterMovie.Hide();
        m_layerRopeOnWheel.Hide();
        m_layerDoorOpen.Hide();
        m_layerClockPart.Hide();

        m_zoneBeholderHide1.Hide();
        m_zoneBeholderHide2.Hide();
    }

    public override void Start()
    {
        base.Start();

        Beholder.AddBeholderEye(name, 17, m_zoneBeholderHide1,
                                m_beholderHide1, m_beholderCome1, m_zoneBeholderIdle1, m_beholderIdle1);
        Beholder.AddBeholderEye(name, 18, m_zoneBeholderHide2,
                                m_beholderHide2, m_beholderCome2, m_zoneBeholderIdle2, m_beholderIdle2);
        Beholder.SetLevelBeholdersCount(name, 2);

        // The ambient loop depends on whether the wheel was already set spinning on the mill
        // street. It is chosen once, here in Start.
        if (GameState.Has("11_mill_street_wheel_spinning"))
            AudioSystem.PlayInternoise(m_sounds["internoise_with_wheel"]);
        else
            AudioSystem.PlayInternoise(m_sounds["internoise_without_wheel"]);

        CreateLevelLink(m_portal_11_mill_street, "11_mill_street");
        CreateZoomLink(m_zoneZoomBridge, "10_zoom_bridge");
        CreateZoomLink(m_zoneZoomPost, "10_zoom_post");

        // Plays one of the bird sequences, with 10f and 20f passed as the timing bounds.
        PlayRandomAnimation(10f, 20f, m_alongBirds);

        // The raven flies away only once. After its click flag is saved, it stays hidden on every
        // later visit.
        if (GameState.Has("10_swamp_raven_click"))
        {
            m_zoneRaven.Hide();
            m_ravenIdle.Hide();
        }

        // Sinking cutscene. On a fresh trigger the movie plays, and its onFinish swaps the
        // character's idle animation and shows both eye hide zones. If the task is already
        // complete, the movie is skipped and the same end state is applied at once. The zone is
        // hidden first in both branches so it cannot fire again.
        AddTriggerTask(m_zoneCutsceneTim, delegate(Task task)
                       {
                           m_zoneCutsceneTim.Hide();

                           if (task.complete == false)
                           {
                               // Sound and voice start from the callback passed to PlayMovie and
                               // are stopped in onFinish, so they last exactly as long as the
                               // movie.
                               Movie movie = PlayMovie("10_tim_sink", 7f, "10_tim_sink.srt", delegate()
                               {
                                   PlaySound(m_sounds["10_tim_sink"]);
                                   PlayVoice(m_sounds["10_tim_sink_voice"]);
                               });
                               movie.onFinish += delegate
                               {
                                   StopSound(m_sounds["10_tim_sink"]);
                                   StopVoice(m_sounds["10_tim_sink_voice"]);
                                   m_animTimSwampIdleBefore.StopAndHide();
                                   m_animTimSwampIdleAfter.ShowAndPlay();
                                   m_zoneBeholderHide1.Show();
                                   m_zoneBeholderHide2.Show();
                               };
                           }
                           else
                           {
                               m_zoneBeholderHide1.Show();
                               m_zoneBeholderHide2.Show();
                               m_animTimSwampIdleBefore.StopAndHide();
                               m_animTimSwampIdleAfter.ShowAndPlay();
                           }
                       }, Cursor.Type.Zoom);

        // Bridge dialogue. The played flag is set before the movie starts, so any later
        // ValidateLayers pass hides this zone and the bridge idle and shows the bridge zoom.
        AddTriggerTask(m_zoneDialogueTimBridge, delegate(Task task)
                       {
                           m_zoneDialogueTimBridge.Hide();
                           GameState.Set("10_swamp_rescued_tim_dialogue_played");

                           if (task.complete == false)
                           {
                               Movie movie = PlayMovie("10_dialog_tim_on_bridge", 12.2f, "10_dialog_tim_on_bridge.srt", delegate()
                               {
                                   PlayVoice(m_sounds["10_dialog_tim_on_bridge_voice"]);
                               });
                               movie.onFinish += delegate
                               {
                                   StopVoice(m_sounds["10_dialog_tim_on_bridge_voice"]);
                                   ShowTip("10_after_tim_disappeared", true);
                                   // Reopens the bridge zoom for the clock-part search; the bridge
                                   // zoom only offers the clock part once the dialogue flag set
                                   // above exists.
                                   m_zoneZoomBridge.Show();
                                   m_animTimBridgeIdle.StopAndHide();
                                   m_layerClockPart.Show();
                               };
                           }
                           else
                           {
                               m_animTimBridgeIdle.StopAndHide();
                               m_layerClockPart.Show();
                           }
                       }, Cursor.Type.Zoom);

        // Swamp dialogue. After the movie, or straight away if the task is already complete,
        // clicks on the zone only show tips. ValidateLayers hides the zone once the rescue flag is
        // set.
        TriggerTask task1 = AddTriggerTask(m_zoneDialogueTimSwamp, delegate(Task task)
                                           {
                                               if (task.complete == false)
                                               {
                                                   Movie movie = PlayMovie("10_dialog_tim_in_swamp", 7f, "10_dialog_tim_in_swamp.srt", delegate()
                                                   {
                                                       PlayVoice(m_sounds["10_dialog_tim_in_swamp_voice"]);
                                                   });
                                                   movie.onFinish += delegate
                                                   {
                                                       StopVoice(m_sounds["10_dialog_tim_in_swamp_voice"]);
                                                       ShowTipOnClick(m_zoneDialogueTimSwamp, "10_click_tim_after_movie",
                                                                      "10_click_tim_after_movie1");
                                                   };
                                               }
                                               else
                                                   ShowTipOnClick(m_zoneDialogueTimSwamp, "10_click_tim_after_movie",
                                                                  "10_click_tim_after_movie1");
                                           }, Cursor.Type.Zoom);

        // The two planks are collected as find-tool tasks that do nothing extra on completion.
        AddFindToolTask("10_plank#1", m_layerPlank1.gameObject, m_zoneFindPlank1,
                        delegate { });
        AddFindToolTask("10_plank#2", m_layerPlank2.gameObject, m_zoneFindPlank2,
                        delegate { });

        m_zoneRaven.cursor = Cursor.Type.HandAnimated;

        // Clicking the raven hides it, saves the flag that Start checks, and plays the fly-away
        // animation with its sound.
        AddTrigger(m_zoneRaven, delegate
                   {
                       m_zoneRaven.Hide();
                       m_ravenIdle.Hide();
                       GameState.Set("10_swamp_raven_click");
                       PlayAnimWithSound(m_ravenFly, m_sounds["raven_fly"]);
                   });
        
        // Applies saved flags after every task above is registered. The same call repeats from
        // OnZoomClose.
        ValidateLayers();
    } 

    /// <summary>
    /// Zoom views set flags used here, such as the rope cut or the clock part found, so the layers
    /// are checked again each time a zoom closes.
    /// </summary>
    public override void OnZoomClose(ZoomScene zoom)
    {
        base.OnZoomClose(zoom);
        ValidateLayers();
    }

    protected override void OnFirstVisit()
    {
        base.OnFirstVisit();
        ShowTip("10_first_visit", true);
    }

    /// <summary>
    /// Maps GameState flags to visible layers and zones. Later blocks can override earlier ones.
    /// Besides toggling layers, this method also starts the rescue movie and the level-exit movie.
    /// </summary>
    void ValidateLayers()
    {
        // The post rope was cut in the post zoom, so the intact front and right ropes are swapped
        // for their cut versions.
        if (GameState.Has("10_zoom_post_rope_cut"))
        {
            m_layerRopeRight.Hide();
            m_layerRopeFront.Hide();
            m_layerRopeRightCut.Show();
            m_layerRopeLeftCut.Show();
        }

        // Progress made on the mill street is mirrored here: the open door, the applied ladder,
        // the rope on the wheel and the turning wheel.
        if (GameState.Has("11_mill_steet_door_opened"))
        {
            m_layerDoorOpen.Show();
        }

        if (GameState.Has("11_mill_street_ladder_applied"))
        {
            m_layerLadderMask.Hide();
        }

        if (GameState.Has("11_mill_street_rope_on_wheel"))
        {
            m_layerRopeOnWheel.Show();
        }

        if (GameState.Has("11_mill_street_wheel_spinning"))
        {
            m_waterWheel.paused = false;
        }

        // The rescue already happened on an earlier pass, so the post-rescue state is applied
        // directly. These are the same steps the rescue movie's onFinish performs.
        if (GameState.Has("10_swamp_tim_rescued"))
        {
            m_zoneDialogueTimSwamp.Hide();
            m_animTimSwampIdleAfter.StopAndHide();
            m_zoneDialogueTimBridge.Show();
            m_animTimBridgeIdle.ShowAndPlay();
            m_layerRopeLeft.Hide();
            m_layerRopeLeftCut.Hide();
            m_layerRopeLeftCutAfterMovie.Show();
        }

        // All three flags must hold, and they are set in two other places. SetIfNot acts as a
        // once-only guard: the movie plays only when it returns true. On the pass where the last
        // flag first becomes true, the block above was checked before SetIfNot ran, so the
        // post-rescue layers come from this onFinish rather than from that block.
        if (GameState.Has("10_zoom_post_rope_cut")
            && GameState.Has("11_mill_street_rope_on_wheel")
            && GameState.Has("11_mill_street_wheel_spinning"))
        {
            if (GameState.SetIfNot("10_swamp_tim_rescued"))
            {
                // The movie's sound starts in the start callback and is stopped in onFinish.
                Movie raveMovie = PlayMovie("10_tim_up", 18f, delegate
                                            {
                                                PlaySound(m_sounds["10_tim_up"]);
                                            });
                raveMovie.onFinish += delegate
                                      {
                                          StopSound(m_sounds["10_tim_up"]);

                                          m_zoneDialogueTimSwamp.Hide();
                                          m_animTimSwampIdleAfter.StopAndHide();
                                          m_zoneDialogueTimBridge.Show();
                                          m_animTimBridgeIdle.ShowAndPlay();
                                          m_layerRopeLeft.Hide();
                                          m_layerRopeLeftCut.Hide();
                                          m_layerRopeLeftCutAfterMovie.Show();
                                      };
            }
        }

        // Order matters here. This block hides the bridge zoom, but the next block shows it again
        // once the bridge dialogue has played. So with both flags set, the zoom ends up visible.
        if (GameState.Has("10_zoom_bridge_complete"))
        {
            m_zoneZoomBridge.Hide();
        }

        if (GameState.Has("10_swamp_rescued_tim_dialogue_played"))
        {
            m_zoneDialogueTimBridge.Hide();
            m_animTimBridgeIdle.StopAndHide();
            m_zoneZoomBridge.Show();
        }

        // The clock part was found in the bridge zoom, so the loading movie plays and its onFinish
        // loads "13_dreamworld_3".
        if (GameState.Has("10_zoom_bridge_clock_part_found"))
        {
            Movie movie = PlayMovie(MOVIE_18_LOAD_13, 6f, delegate
                                                  {
                                                      PlaySound(m_sounds["movie_load"]);
                                                  });
            movie.onFinish += delegate
                              {
                                  StopSound(m_sounds["movie_load"]);
                                  App.LoadLevel("13_dreamworld_3");
                              };
        }

        // Marks the bridge zoom as needing a visit once the rescue flag exists. This includes the
        // pass where SetIfNot has just set that flag.
        if (GameState.Has("10_swamp_tim_rescued"))
        {
            GameState.Set("10_zoom_bridge_is_needed_visit", true);
        }
    }
}
