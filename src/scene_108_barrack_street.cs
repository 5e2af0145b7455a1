/*
 * Barrack street location with portals, four zoom links, two beholder eyes, a door tip and a
 * one-time cutscene zone. ValidateLayers redraws from GameState on Start and after every zoom
 * closes. "106_drema_free" opens the door and the portal inside, and together with
 * "110_wire_complite" it offers the cutscene until that has played. "108_generator_starting" runs
 * the generator with its sound. Each Start also records the first and second visits as the passage
 * flags that the polar scene reads.
 */
using UnityEngine;
using System;

public class Scene_108_barrack_street : QuestScene
{
    [SerializeField]
    private CompositionSequence m_animDoorIdle;
    [SerializeField]
    private CompositionSequence m_animGeneratorIdle;
    [SerializeField]
    private CompositionSequence m_animDremaIdle;

    // Ladder to roof
    [SerializeField]
    private ActiveZone m_portal_109BarrackInside;
    [SerializeField]
    private ActiveZone m_zoneZoomLadder;

    // Window
    [SerializeField]
    private ActiveZone m_zoneZoomWindow;

    [SerializeField]
    private ActiveZone m_portalBack;

    // Generator
    [SerializeField]
    private ActiveZone m_zoneZoomGenerator;

    // Snow
    [SerializeField]
    private ActiveZone m_zoomSnow;

    // Tip for door
    [SerializeField]
    private ActiveZone m_zoneTipDor;

    [SerializeField]
    private ActiveZone m_zonePlayMovie;

    // Beholder
    [SerializeField]
    private ActiveZone m_zoneComeBeh1;
    [SerializeField]
    private ActiveZone m_zoneTakeBeh1;

    [SerializeField]
    private ActiveZone m_zoneComeBeh2;
    [SerializeField]
    private ActiveZone m_zoneTakeBeh2;

    [SerializeField]
    private Sprite m_layerHideBeh1;
    [SerializeField]
    private Sprite m_layerComeBeh1;
    [SerializeField]
    private Sprite m_layerIdleBeh1;

    [SerializeField]
    private Sprite m_layerHideBeh2;
    [SerializeField]
    private Sprite m_layerComeBeh2;
    [SerializeField]
    private Sprite m_layerIdleBeh2;

    // Following
    [SerializeField]
    private Sprite m_snowPit;
    [SerializeField]
    private Sprite m_traces1;
    [SerializeField]
    private Sprite m_traces2;
    [SerializeField]
    private Sprite m_layerGeneratorsSmoke;
    [SerializeField]
    private Sprite m_layerClosedDoor;

    public override void Awake()
    {
        base.Awake();

        this.CreateLevelLink(this.m_portal_109BarrackInside, "109_barrack_inside", Cursor.Type.MoveUp);
        this.CreateLevelLink(this.m_portalBack, "107_polar", Cursor.Type.MoveDown);

        this.CreateZoomLink(this.m_zoneZoomLadder, "108_zoom_ladder");
        this.CreateZoomLink(this.m_zoneZoomWindow, "108_zoom_window");
        this.CreateZoomLink(this.m_zoomSnow, "108_zoom_snow");
        this.CreateZoomLink(this.m_zoneZoomGenerator, "108_zoom_generator");

        this.m_traces1.Hide();
        this.m_traces2.Hide();

        // The portal inside stays hidden until ValidateLayers sees "106_drema_free".
        this.m_portal_109BarrackInside.Hide();
    }

    public override void Start()
    {
        base.Start();

        Beholder.AddBeholderEye(name, 201, this.m_zoneComeBeh1, this.m_layerHideBeh1, this.m_layerComeBeh1, this.m_zoneTakeBeh1, this.m_layerIdleBeh1);
        Beholder.AddBeholderEye(name, 202, this.m_zoneComeBeh2, this.m_layerHideBeh2, this.m_layerComeBeh2, this.m_zoneTakeBeh2, this.m_layerIdleBeh2);
        // The count of 3 also covers eye 203, registered by 108_zoom_generator.
        Beholder.SetLevelBeholdersCount(name, 3);

        this.ShowTipOnClick(this.m_zoneTipDor, "108_barrack_street_door_click");

        // Setting "108_movie_played" stops ValidateLayers from offering the zone again. If the
        // task is already complete, no movie plays and only the idle animation is removed.
        AddTriggerTask(this.m_zonePlayMovie, (task) =>
        {
            this.m_zonePlayMovie.Hide();
            GameState.Set("108_movie_played");

            if (!task.complete)
            {
                // The idle animation is stopped from the movie callback, and the sound ends when
                // the movie finishes.
                Movie movie = this.PlayMovie("108_cutscene_drema_come_on", 3f, () =>
                {
                    PlaySound(m_sounds["108_cutscene_drema_come_on"], false);
                    m_animDremaIdle.StopAndHide();
                });
                movie.onFinish += () => StopSound(m_sounds["108_cutscene_drema_come_on"]);
            }
            else
            {
                m_animDremaIdle.StopAndHide();
            }
        });

        // The first visit sets the first flag and the second visit sets the second; later visits
        // change nothing.
        if (!GameState.Has("107_first_passage"))
        {
            GameState.Set("107_first_passage");
        }
        else if (!GameState.Has("107_second_passage"))
        {
            GameState.Set("107_second_passage");
        }

        this.ValidateLayers();
    }

    /// <summary>
    /// Refreshing after a zoom closes makes state changed inside that zoom show at once.
    /// </summary>
    public override void OnZoomClose(ZoomScene zoom)
    {
        base.OnZoomClose(zoom);

        this.ValidateLayers();
    }

    private void ValidateLayers()
    {
        if (GameState.Has("106_drema_free"))
        {
            // The door-open tip is shown once, guarded by its own flag.
            if (!GameState.Has("108_tip_door_open_show"))
            {
                this.ShowTip("108_barrack_street_door_open");
                GameState.Set("108_tip_door_open_show");
            }

            this.m_zoneTipDor.Hide();

            this.m_portal_109BarrackInside.Show();

            this.m_layerClosedDoor.Hide();
            this.m_animDoorIdle.ShowAndPlay();
        }
        else
        {
            this.m_zoneTipDor.Show();

            this.m_portal_109BarrackInside.Hide();

            this.m_animDoorIdle.StopAndHide();
            this.m_layerClosedDoor.Show();
        }

        //************************************************************************************
        // Play movie
        //************************************************************************************
        if (GameState.Has("110_wire_complite") && GameState.Has("106_drema_free") && !GameState.Has("108_movie_played"))
        {
            // The cutscene zone and idle animation appear only while both prerequisites hold and
            // the movie has not yet played.
            this.m_animDremaIdle.ShowAndPlay();
            this.m_zonePlayMovie.Show();
        }
        else
        {
    		this.m_animDremaIdle.StopAndHide();
            this.m_zonePlayMovie.Hide();
        }

        //************************************************************************************
        // Generator
        //************************************************************************************
        if (GameState.Has("108_generator_starting"))
        {
            // The generator sound is requested as looping while the flag is set.
            PlaySound(m_sounds["generator_idle"], true);

            this.m_animGeneratorIdle.Play();
            this.m_layerGeneratorsSmoke.Show();
        }
        else
        {
            StopSound(m_sounds["generator_idle"]);

            this.m_layerGeneratorsSmoke.Hide();
            this.m_animGeneratorIdle.Stop();
            // When the flag is not set, the animation is stopped and rewound, which takes it off
            // the frame it stopped on.
            this.m_animGeneratorIdle.Rewind(false);
        }
    }
}
