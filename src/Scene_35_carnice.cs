/*
 * Runs the carnice scene where Tim is rescued. Applying the slingshot to Tim plays the raven
 * cutscene and reveals the plank zone. Applying the board there sets 35_tim_rescue and returns to
 * the hotel room. Awake registers two beholder eyes and sets the return location to the window
 * zoom. Start adds ambient sound, a first-visit dialogue, a random raven animation, click tips and
 * a coin find task.
 */
using System;
using UnityEngine;

public class Scene_35_carnice : QuestScene
{
    [SerializeField]
    CompositionSequence m_animRaven;
    [SerializeField]
    CompositionSequence m_animIdleTim;
    [SerializeField]
    CompositionSequence m_animTimAndRaven;

    [SerializeField]
    Sprite m_layerPlank;
    [SerializeField]
    Sprite m_layerCoin;
    [SerializeField]
    ActiveZone m_zoneFindCoin;
    [SerializeField]
    ActiveZone m_zoneApplyPlank;
    [SerializeField]
    ActiveZone m_zoneApplySligshot;
    [SerializeField]
    ActiveZone m_zonePortalback;
    [SerializeField]
    ActiveZone m_zoneTim;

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


        Beholder.AddBeholderEye(name, 107, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);
        Beholder.AddBeholderEye(name, 108, m_zoneBeholder2hide, m_beholder2hide, m_beholder2come, m_zoneBeholder2idle, m_beholder2idle);
        // Unlike the other scenes here, these eyes are registered in Awake. The count of 2 matches
        // eyes 107 and 108.
        Beholder.SetLevelBeholdersCount(name, 2);


        m_returnLocationID = "33_zoom_window";

        // The plank zone starts hidden and only the slingshot task shows it, so the board cannot
        // be applied before the slingshot.
        m_layerPlank.Hide();
        m_zoneApplyPlank.Hide();
        m_animIdleTim.StopAndHide();
        CreateLevelLink(m_zonePortalback, "33_zoom_window", Cursor.Type.MoveDown);
    }

    public override void Start()
    {
        base.Start();

        PlaySound(m_sounds["35_internoise"]);

        // The flag key is the scene name joined to first_visit. The dialogue plays only when
        // SetIfNot returns true for that key.
        if (GameState.SetIfNot(name + "first_visit"))
        {
            PlayMovie
            (
                "35_tim_dialog",
                5,
                "35_tim_dialog.srt",
                () => 
                {
                    PlayVoice(m_sounds["dialog_tim"]);
                }
            )
            .onFinish += () =>
            {
                StopVoice(m_sounds["dialog_tim"]);
                ShowTip("35_carnice_first_visit", true);
            };
        }

        PlayRandomAnimation(20, 60, m_animRaven);
        // The two zones pass the same pair of tip keys, but in opposite order.
        ShowTipOnClick(m_zoneTim, "35_carnice_click_tim", "35_carnice_click_tim_1");
        ShowTipOnClick(m_zoneApplySligshot, "35_carnice_click_tim_1", "35_carnice_click_tim");

        AddFindToolTask("35_coin", m_layerCoin.gameObject, m_zoneFindCoin);

        AddApplyToolTask
        (
            "33_slingshot",
            m_zoneApplySligshot,
            task =>
            {
                // On both first and repeat runs, the Tim-and-raven animation is swapped for idle
                // Tim and the click zones change. Only the cutscene and the tip are limited to the
                // incomplete case.
                m_zoneTim.Hide();
                m_zoneApplySligshot.Hide();
                m_zoneApplyPlank.Show();
                m_animTimAndRaven.StopAndHide();
                m_animIdleTim.ShowAndPlay();
                if (!task.complete)
                {
                    PlayMovie
                    (
                        "35_cutscene_raven",
                        5.4f,
                        () => 
                        {
                            PlaySound(m_sounds["25_vorona"]);
                        }
                    )
                    .onFinish += () =>
                    {
                        StopSound(m_sounds["25_vorona"]);
                        ShowTip("35_carnice_apply_slingshot", true);
                    };
                }
            },
            false
        );

        ShowTipOnClick(m_zoneApplyPlank, "35_carnice_click_tim_not_bird", "35_carnice_click_tim_not_bird_1");

        AddApplyToolTask
        (
            "33_board",
             m_zoneApplyPlank,
            task =>
            {
                m_zoneApplyPlank.Hide();
                m_zoneTim.Hide();
                m_layerPlank.Show();
                // The rescue flag is set before the branch, so it is set whether or not the
                // cutscene plays. Both branches end by loading 33_hotel_room.
                GameState.SetIfNot("35_tim_rescue");
                if (!task.complete)
                {
                    PlayMovie
                    (
                        "35_cutscene_board",
                        7.4f,
                        () => 
                        {
                            PlaySound(m_sounds["25_doska"]);
                        }
                    )
                    .onFinish += () =>
                    {
                        StopSound(m_sounds["25_doska"]);
                        App.LoadLevel("33_hotel_room");
                    };
                    
                }
                else
                {
                    App.LoadLevel("33_hotel_room");
                }
            },
            false
        );
    }

    protected override void OnFirstVisit()
    {
        base.OnFirstVisit();
        ShowTip("35_carnice_first_visit", true);
    }
}
