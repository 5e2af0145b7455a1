/*
 * Runs the dreamworld hub scene, whose left and right stairways open from flags set in the altar
 * zooms. Awake wires the plain level links. Start registers three beholder eyes, hides the road
 * and tiny-room portals, the path animations and the bridge light layers, hooks up the two movie
 * portals and tip zones, and then calls ValidateLayers. ValidateLayers rebuilds the plates,
 * stairways, lights and portals from GameState flags and plays the one-time stair reveals and
 * completion tips. The click handlers play a loading movie before changing level, and each side's
 * portal pair (a movie portal plus a plain link) is always shown and hidden together.
 */
using UnityEngine;

public class Scene_13_dreamworld_3 : QuestScene {
    [SerializeField] private ActiveZone m_portal_back;
    [SerializeField] private ActiveZone m_portal_14_altar;
    [SerializeField] private ActiveZone m_portal_15_tiny_room;
    [SerializeField] private ActiveZone m_portalTinyRoom;
    [SerializeField] private ActiveZone m_portal_18_road;
    [SerializeField] private ActiveZone m_portalRoad;

    [SerializeField] private ActiveZone m_zoneTipLeft;
    [SerializeField] private ActiveZone m_zoneTipRight;

    [SerializeField] private CompositionSequence m_animCentralLight;
    [SerializeField] private CompositionSequence m_animCentralLightYellow;
    [SerializeField] private CompositionSequence m_animLeftGreen;
    [SerializeField] private CompositionSequence m_animRightGreen;
    [SerializeField] private CompositionSequence m_animLeftLight;
    [SerializeField] private CompositionSequence m_animRightLight;
    [SerializeField] private CompositionSequence m_animStairsLeft;
    [SerializeField] private CompositionSequence m_animStairsRight;

    [SerializeField] private Sprite m_layerPlateLeft;
    [SerializeField] private Sprite m_layerPlateLeftGreen;
    [SerializeField] private Sprite m_layerPlateLeftOpen;
    [SerializeField] private Sprite m_layerPlateRight;
    [SerializeField] private Sprite m_layerPlateRightGreen;
    [SerializeField] private Sprite m_layerPlateRightOpen;
    [SerializeField] private Sprite m_layerLeftBridgeLight;
    [SerializeField] private Sprite m_layerRightBridgeLight;
    [SerializeField] private Sprite m_layerCentralBridgeLight;
    [SerializeField] private Sprite m_layerRightBridgeGreen;

    [SerializeField] CompositionElement m_beholder1hide;
	[SerializeField] CompositionElement m_beholder1come;
	[SerializeField] CompositionElement m_beholder1idle;
	[SerializeField] CompositionElement m_beholder2hide;
	[SerializeField] CompositionElement m_beholder2come;
	[SerializeField] CompositionElement m_beholder2idle;
	[SerializeField] CompositionElement m_beholder3hide;
	[SerializeField] CompositionElement m_beholder3come;
	[SerializeField] CompositionElement m_beholder3idle;
	[SerializeField] private ActiveZone m_zoneBeholder1hide;
	[SerializeField] private ActiveZone m_zoneBeholder1idle;
	[SerializeField] private ActiveZone m_zoneBeholder2hide;
	[SerializeField] private ActiveZone m_zoneBeholder2idle;
	[SerializeField] private ActiveZone m_zoneBeholder3hide;
	[SerializeField] private ActiveZone m_zoneBeholder3idle;


    private const string MOVIE_15_LOAD = "15_load";
    private const string MOVIE_10_LOAD = "10_load";


    public override void Awake() {
        base.Awake();

        // Only these four zones get plain level links; m_portal_15_tiny_room and m_portal_18_road
        // use the movie click handlers hooked in Start instead.
        CreateLevelLink(m_portal_back, "06_dreamworld_1", Cursor.Type.MoveDown);
        CreateLevelLink(m_portal_14_altar, "14_center_altar");
        CreateLevelLink(m_portalTinyRoom, "15_tiny_room", Cursor.Type.MoveRight);
        CreateLevelLink(m_portalRoad, "10_swamp", Cursor.Type.MoveLeft);
    }

    //============================================================
    public override void Start() {
        base.Start();

        // Eye ids 13 to 15 are the numbers passed to Beholder for this level, and the count of 3
        // set next matches the three eyes added.
        Beholder.AddBeholderEye(name, 13, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);
		Beholder.AddBeholderEye(name, 14, m_zoneBeholder2hide, m_beholder2hide, m_beholder2come, m_zoneBeholder2idle, m_beholder2idle);
		Beholder.AddBeholderEye(name, 15, m_zoneBeholder3hide, m_beholder3hide, m_beholder3come, m_zoneBeholder3idle, m_beholder3idle);
        Beholder.SetLevelBeholdersCount(name, 3);
        // Both path portal pairs start hidden, and ValidateLayers shows them again only when the
        // matching path flag is set, so this must run before it.
        m_portal_15_tiny_room.Hide();
        m_portalTinyRoom.Hide();
        m_portal_18_road.Hide();
        m_portalRoad.Hide();

        // m_animCentralLight is not stopped here, so it keeps playing until the road side is
        // completed and ValidateLayers swaps it for the yellow version.
        m_animCentralLightYellow.StopAndHide();
        m_animLeftGreen.StopAndHide();
        m_animLeftLight.StopAndHide();
        m_animRightGreen.StopAndHide();
        m_animRightLight.StopAndHide();
        m_animStairsLeft.StopAndHide();
        m_animStairsRight.StopAndHide();

        m_layerCentralBridgeLight.Hide();
        m_layerLeftBridgeLight.Hide();
        m_layerRightBridgeGreen.Hide();
        m_layerRightBridgeLight.Hide();

        // These two zones are not level links, so their cursor is set here, and their clicks go to
        // the movie handlers at the end of the class.
        m_portal_15_tiny_room.cursor = Cursor.Type.MoveRight;
        m_portal_18_road.cursor = Cursor.Type.MoveLeft;

        m_portal_15_tiny_room.onMouseClick += OnPortal15Click;
        m_portal_18_road.onMouseClick += OnPortal18Click;

        ShowTipOnClick(m_zoneTipLeft, "13_dreamworld_left_close_click", "13_dreamworld_left_close_click1");
        ShowTipOnClick(m_zoneTipRight, "13_dreamworld_right_close_click");

        // Must stay last, so every object hidden above is in its default state before the flags
        // decide what to show.
        ValidateLayers();
    }

    // ***********************************************************
    private void ValidateLayers()
    {
        // Each plate shows exactly one of its three sprites, and a found part outranks an opened
        // plate: with both 10_zoom_bridge_clock_part_found and 14_zoom_left_open_plate set, the
        // green left plate shows and the open one stays hidden.
        if (GameState.Has("10_zoom_bridge_clock_part_found"))
        {
            m_layerPlateLeft.Hide();
            m_layerPlateLeftGreen.Show();
            m_layerPlateLeftOpen.Hide();
        }
        else if (GameState.Has("14_zoom_left_open_plate"))
        {
            m_layerPlateLeft.Hide();
            m_layerPlateLeftGreen.Hide();
            m_layerPlateLeftOpen.Show();
        }
        else
        {
            m_layerPlateLeft.Show();
            m_layerPlateLeftGreen.Hide();
            m_layerPlateLeftOpen.Hide();
        }
        if (GameState.Has("17_zoom_floor_chip_found"))
        {
            m_layerPlateRight.Hide();
            m_layerPlateRightGreen.Show();
            m_layerPlateRightOpen.Hide();

            // achiv
            if (GameState.Has("hint_not_used") && !GameState.Has("achivment_unlocked"))
            {
                // Achievement part 0 needs hint_not_used, and setting achivment_unlocked right
                // after stops later visits from granting it again.
                AchievementsScreen.FindNewAchievementPart(0);
                GameState.Set("achivment_unlocked");
            }
        }
        else if (GameState.Has("14_zoom_right_open_plate"))
        {
            m_layerPlateRight.Hide();
            m_layerPlateRightGreen.Hide();
            m_layerPlateRightOpen.Show();
        }
        else
        {
            m_layerPlateRight.Show();
            m_layerPlateRightGreen.Hide();
            m_layerPlateRightOpen.Hide();
        }

        // These blocks restore an already opened path on later visits: the stairs are shown
        // without the delayed reveal or its sound, and the side light starts playing.
        if (GameState.Has("13_left_path_opened"))
        {
            m_zoneTipLeft.Hide();
            m_portal_18_road.Show();
            m_portalRoad.Show();

            m_animStairsLeft.Show();
            m_animStairsLeft.Rewind(true);
            m_animLeftLight.ShowAndPlay();
        }
        if (GameState.Has("13_right_path_opened"))
        {
            m_zoneTipRight.Hide();
            m_portal_15_tiny_room.Show();
            m_portalTinyRoom.Show();

            m_animStairsRight.Show();
            m_animStairsRight.Rewind(true);
            m_animRightLight.ShowAndPlay();
        }

        // Order matters: the opened-path check above runs before SetIfNot sets
        // 13_left_path_opened, and SetIfNot's result gates this block, so the visit that first
        // sees the pushed button plays the stair reveal and its sound after a one-second delay.
        if (GameState.Has("14_zoom_left_button_pushed") && GameState.SetIfNot("13_left_path_opened"))
        {
            m_zoneTipLeft.Hide();
            m_portal_18_road.Show();
            m_portalRoad.Show();

            AddTimer(1f, (timer) => {
                PlaySound(m_sounds["stair_show"]);
                m_animStairsLeft.ShowAndPlay();
                m_animLeftLight.ShowAndPlay();
            });
        }
        if (GameState.Has("14_zoom_right_button_pushed") && GameState.SetIfNot("13_right_path_opened"))
        {
            m_zoneTipRight.Hide();
            m_portal_15_tiny_room.Show();
            m_portalTinyRoom.Show();

            AddTimer(1f, (timer) => {
                PlaySound(m_sounds["stair_show"]);
                // The handler is added inside the timer, just before play, so the right-path tip
                // follows the end of this reveal animation.
                m_animStairsRight.onFinish += (finish) => {
                    ShowTip("13_dreamworld_right_path_opened", true);
                };
                m_animStairsRight.ShowAndPlay();
                m_animRightLight.ShowAndPlay();
            });
        }
        
        // Because these come after the path blocks, they override them: once a side's part is
        // found, its portal pair is hidden again even though the path flag showed it, and the
        // green lights and bridge layers take over.
        if (GameState.Has("17_zoom_floor_chip_found"))
        {
            m_portal_15_tiny_room.Hide();
            m_portalTinyRoom.Hide();

            m_animRightGreen.ShowAndPlay();
            m_layerCentralBridgeLight.Show();
            m_layerRightBridgeLight.Show();
            m_layerRightBridgeGreen.Show();
        }
        if (GameState.Has("10_zoom_bridge_clock_part_found"))
        {
            m_portal_18_road.Hide();
            m_portalRoad.Hide();

            m_animLeftGreen.ShowAndPlay();
            m_animLeftLight.ShowAndPlay();
            // The plain central light is swapped for the yellow one only on the road side; the
            // tiny-room side shows the central bridge layer instead.
            m_animCentralLight.StopAndHide();
            m_animCentralLightYellow.ShowAndPlay();
            m_layerLeftBridgeLight.Show();
        }

        // Each completion tip shows once, half a second after validation, and is gated by its own
        // SetIfNot flag like the stair reveals.
        if (GameState.Has("17_zoom_floor_chip_found") && GameState.SetIfNot("13_after_room_complete")) {
            AddTimer(0.5f, (timer) => {
                ShowTip("13_dreamworld_tiny_room_completed", true);
            });
        }
        if (GameState.Has("10_zoom_bridge_clock_part_found") && GameState.SetIfNot("13_after_road_complete"))
        {
            AddTimer(0.5f, (timer) => {
                ShowTip("13_dreamworld_road_completed", true);
            });
        }
    }
    
    // ***********************************************************
    void OnPortal15Click(MouseResponder mr) {
        // The 16f passed to PlayMovie comes with a callback that starts the matching sound; the
        // level loads only when the movie finishes, not at the click.
        var movie = PlayMovie(MOVIE_15_LOAD, 16f, () => {
            PlaySound(m_sounds[MOVIE_15_LOAD]);
        });
        movie.onFinish += () => {
            App.LoadLevel("15_tiny_room");
        };        
    }
    void OnPortal18Click(MouseResponder mr) {
        var movie = PlayMovie(MOVIE_10_LOAD, 15f, () => {
            PlaySound(m_sounds[MOVIE_10_LOAD]);
        });
        movie.onFinish += () => {
            // Unlike the tiny-room handler, this one stops the movie's sound before loading
            // 10_swamp.
            StopSound(m_sounds[MOVIE_10_LOAD]);
            App.LoadLevel("10_swamp");
        };        
    }
}
