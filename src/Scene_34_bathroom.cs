/*
 * Drives the hotel bathroom. A click on a stand opens it and reveals the locker zoom. Clicking the
 * idle Benny animation plays a movie that reveals a journal page, and picking up that page adds
 * chapter_11 to the diary. The scene also links to the hidden-object scene and the sink zoom, and
 * registers two beholder eyes. ValidateLayers reads the flag that the hidden-object scene sets on
 * completion, then retires the hidden-object zone and hands out the 34_vanish tool.
 */
using System;
using UnityEngine;

public class Scene_34_bathroom : QuestScene
{
    [SerializeField]
    ActiveZone m_zoneZoomLocker;
    [SerializeField]
    ActiveZone m_zoneHO;
    [SerializeField]
    ActiveZone m_zoneSink;
    [SerializeField]
    Sprite m_layerOpen;

    [SerializeField]
    ActiveZone m_zoneClick;
    [SerializeField]
    ActiveZone m_zonePortalBack;
    [SerializeField]
    ActiveZone m_zoneFindPage;
    [SerializeField]
    ActiveZone m_zoneClickIdle;
    [SerializeField]
    Sprite m_layerPage;
    [SerializeField]
    CompositionSequence m_animIdleBeny;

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
        // These four start hidden and only the trigger tasks in Start show them again, so the
        // locker zoom and the page pick-up depend on the earlier clicks.
        m_layerOpen.Hide();
        m_zoneZoomLocker.Hide();
        m_layerPage.Hide();
        m_zoneFindPage.Hide();
        CreateZoomLink(m_zoneZoomLocker, "34_zoom_locker");
        CreateHOLink(m_zoneHO, "34_bathroom_ho");
        CreateZoomLink(m_zoneSink, "34_zoom_sink");
        CreateLevelLink(m_zonePortalBack, "33_hotel_room", Cursor.Type.MoveDown);
    }

    public override void Start()
    {
        base.Start();

        Beholder.AddBeholderEye(name, 103, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);
        Beholder.AddBeholderEye(name, 104, m_zoneBeholder2hide, m_beholder2hide, m_beholder2come, m_zoneBeholder2idle, m_beholder2idle);
        // The count of 3 covers eyes 103 and 104 registered here, plus eye 106, which the sink
        // zoom registers under the name 34_bathroom.
        Beholder.SetLevelBeholdersCount(name, 3);

        AddTriggerTask
        (
            m_zoneClickIdle,
            task =>
            {
                m_zoneClickIdle.Hide();
                m_animIdleBeny.Hide();

                // For an already complete task, the else branch sets the same end state, with the
                // page layer and zone shown, but does not replay the movie or the tip.
                if (!task.complete)
                {
                    PlayMovie("34_benny", 11, () => 
                    {
                        PlaySound(m_sounds["34_benny"]);
                    }).onFinish += () =>
                    {
                        StopSound(m_sounds["34_benny"]);
                        m_layerPage.Show();
                        m_zoneFindPage.Show();
                        ShowTip("34_bathroom", true);
                    };
                }
                else
                {
                    m_layerPage.Show();
                    m_zoneFindPage.Show();
                }
            },
            Cursor.Type.Zoom
        );

        AddTriggerTask
        (
            m_zoneFindPage,
            task =>
            {
                m_zoneFindPage.Hide();

                // The first time, the page goes through the postcard and then flies to the diary.
                // Otherwise the layer is hidden and the chapter is marked found directly.
                if (!task.complete)
                {
                    ShowPostCard("chapter_11", () =>
                    {
                        FlyToDiary(m_layerPage, "chapter_11");
                    });
                }
                else
                {
                    m_layerPage.Hide();
                    Profiles.current.journal.FindChapter("chapter_11");
                }

            },
            Cursor.Type.HandAnimated
        );

        AddTriggerTask
        (
            m_zoneClick,
            task =>
            {
                m_zoneClick.Hide();
                m_layerOpen.Show();
                m_zoneZoomLocker.Show();

                if (!task.complete)
                {
                    PlaySound(m_sounds["open_stand"]);
                }
            },
            Cursor.Type.HandAnimated
        );
        ValidateLayers();
    }

    void ValidateLayers()
    {
        if (GameState.Has("34_ho_completed"))
        {
            m_zoneHO.Hide();
        }

        // The Tools.Have check stops the grant from repeating once the player holds 34_vanish. The
        // tool is added and shown through ToolFoundScreen from a timer started with AddTimer(1,
        // ...).
        if (GameState.Has("34_ho_completed") && !Tools.Have("34_vanish"))
        {
            AddTimer(1, timer =>
            {
                ToolFoundScreen.Show
                (
                    Tools.Add("34_vanish"),
                    callback =>
                    {
                        InventoryPanel.Reload(true);
                    },
                    true
                );
            });
        }
    }
}
