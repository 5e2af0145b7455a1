/*
 * Runs the final scene. Clicking Benny plays a movie and swaps the closed console layer for the
 * opened one, and the table zoom leads to the ending. Once the table zoom has set
 * 36_zoom_table_clock_clicked, ValidateLayers sets se_completed, plays the outro and loads the
 * credits level. ValidateLayers runs from Start and after every zoom close.
 */
using System;
using UnityEngine;

public class Scene_36_se_final : QuestScene
{
    [SerializeField]
    ActiveZone m_zoneZoomTable;
    [SerializeField]
    ActiveZone m_zoneBenny;
    [SerializeField]
    ActiveZone m_portalBack;
    [SerializeField]
    Sprite m_layerConsoleClosed;
    [SerializeField]
    Sprite m_layerConsoleOpened;

    [SerializeField]
    CompositionSequence m_beholder1hide;
    [SerializeField]
    CompositionSequence m_beholder1come;
    [SerializeField]
    CompositionSequence m_beholder1idle;

    [SerializeField]
    CompositionSequence m_beholder2hide;
    [SerializeField]
    CompositionSequence m_beholder2come;
    [SerializeField]
    CompositionSequence m_beholder2idle;

    [SerializeField]
    ActiveZone m_zoneBeholder1hide;
    [SerializeField]
    ActiveZone m_zoneBeholder1idle;

    [SerializeField]
    ActiveZone m_zoneBeholder2hide;
    [SerializeField]
    ActiveZone m_zoneBeholder2idle;

    public override void Awake()
    {
        base.Awake();

        CreateLevelLink(m_portalBack, "28_entrance", Cursor.Type.MoveDown);
        CreateZoomLink(m_zoneZoomTable, "36_zoom_table");
       

        m_layerConsoleOpened.Hide();

        // Both beholder hide zones stay hidden until the Benny trigger shows them, so these eyes
        // become clickable only after that trigger.
        m_zoneBeholder1hide.Hide();
        m_zoneBeholder2hide.Hide();
    }

    public override void Start()
    {
        base.Start();

        Beholder.AddBeholderEye(name, 109, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);
        Beholder.AddBeholderEye(name, 110, m_zoneBeholder2hide, m_beholder2hide, m_beholder2come, m_zoneBeholder2idle, m_beholder2idle);
        // The count of 3 covers eyes 109 and 110 registered here, plus eye 111, which the table
        // zoom registers under 36_se_final.
        Beholder.SetLevelBeholdersCount(name, 3);

        AddTriggerTask
        (
            m_zoneBenny,
            task =>
            {
                m_zoneBenny.Hide();
                // The beholder zones are shown in both branches, before the movie check.
                m_zoneBeholder1hide.Show();
                m_zoneBeholder2hide.Show();
                if(!task.complete)
                {
                    PlayMovie
                    (
                        "36_benny",
                        25,
                        () => 
                        {
                            PlaySound(m_sounds["36_benny"]);
                        }
                    )
                    .onFinish += () =>
                    {
                        StopSound(m_sounds["36_benny"]);
                        m_layerConsoleClosed.Hide();
                        m_layerConsoleOpened.Show();
                    };
                }
                else
                {
                    // An already complete task opens the console without playing the movie.
                    m_layerConsoleClosed.Hide();
                    m_layerConsoleOpened.Show();
                }
            },
            Cursor.Type.Zoom
        );

        ValidateLayers();
    }

    public override void OnZoomClose(ZoomScene zoom)
    {
        base.OnZoomClose(zoom);

        ValidateLayers();
    }

    void ValidateLayers()
    {
        // Once the flag exists, each call starts the outro and ends by loading credits. Nothing
        // here clears the flag.
        if (GameState.Has("36_zoom_table_clock_clicked"))
        {
            GameState.Set("se_completed");

            PlayMovie
            (
                "99_outro",
                15,
                "36_final.srt",
                () => 
                {
                    PlaySound(m_sounds["36_final"]);
                }
            )
            .onFinish += () =>
            {
                StopSound(m_sounds["36_final"]);
                App.LoadLevel("credits");
            };
        }
    }
}
