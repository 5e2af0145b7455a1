/*
 * Runs the fireburner zoom. The 30_can tool goes on the bricks, 29_solid_grease goes into the can,
 * and the hose from the balloon is connected. Once the grease and hose tasks are both done, and
 * only if 30_zoom_baloon_ready is set, a trigger lights the burner and melts the grease.
 * Collecting the can with melted grease gives 30_grease, sets 30_zoom_fireburner_can_found and
 * disables the zoom. The hole scene reads the flags set here to redraw its layers.
 */
using UnityEngine;

public class Scene_30_zoom_fireburner : ZoomSceneTall
{
    [SerializeField] private ActiveZone m_zoneApplyCan;
    [SerializeField] private ActiveZone m_zoneApplyGrease;
    [SerializeField] private ActiveZone m_zoneClickFireburner;
    [SerializeField] private ActiveZone m_zoneInsertHose;
    [SerializeField] private ActiveZone m_zoneFindGrease;
    [SerializeField] private ActiveZone m_zoneTipFireburner;
    [SerializeField] private ActiveZone m_zoneTipCanWithGrease;

    [SerializeField] private CompositionSequence m_animInsertHose;
    [SerializeField] private CompositionSequence m_animPutCan;
    [SerializeField] private CompositionSequence m_animMeltGrease;
    [SerializeField] private CompositionSequence m_animHose;
    [SerializeField] private CompositionSequence m_layerCanWithGrease;

    [SerializeField] private Sprite m_layerSolidGrease;

    public override void Awake()
    {
        base.Awake();

        m_zoneApplyGrease.Hide();
        m_zoneClickFireburner.Hide();
        m_zoneFindGrease.Hide();
        m_zoneTipCanWithGrease.Hide();

        // The hose zone and sequence are offered only after the hose has been inserted in the
        // balloon zoom.
        if (!GameState.Has("30_zoom_baloon_hose_inserted"))
        {
            m_zoneInsertHose.Hide();
            m_animHose.Hide();
        }

        m_animMeltGrease.StopAndHide();
        m_animInsertHose.Stop();
        m_animPutCan.Stop();

        m_layerSolidGrease.Hide();

        ShowTipOnClick(m_zoneTipFireburner, "30_zoom_fireburner_click");
        ShowTipOnClick(m_zoneApplyCan,      "30_zoom_fireburner_click_bricks");
        ShowTipOnClick(m_zoneApplyGrease,   "30_zoom_fireburner_click_empty_can");
        ShowTipOnClick(m_zoneTipCanWithGrease, "30_zoom_fireburner_click_can_with_grease");

        // Registers m_zoneClickFireburner as the mini-quest hint target under
        // 30_to_30_zoom_fireburner, the flag the balloon zoom sets when its valve is turned.
        GlobalHint.RegisterMiniQuestInfo(name, m_zoneClickFireburner.name, "30_to_30_zoom_fireburner");
    }

    public override void Start()
    {
        base.Start();
        // Entering this zoom clears the flag that the balloon zoom set.
        GameState.Remove("30_to_30_zoom_fireburner");
        PlaySound(m_sounds["30_internoise"], true);

        AddApplyToolTask("30_can", m_zoneApplyCan, task =>
        {
            m_zoneApplyCan.Hide();
            GameState.Set("30_zoom_fireburner_can_applied");

            if (!task.complete)
            {
                // The grease zone appears only after the can is placed: when the placing animation
                // ends, or immediately on restore.
                PlayAnimWithSound(m_animPutCan, m_sounds["30_zoom_fire_put_can"]).onFinish += a => m_zoneApplyGrease.Show();
            }
            else
            {
                m_zoneApplyGrease.Show();
                m_animPutCan.Rewind(true);
            }
        });

        var taskApplyGrease = AddApplyToolTask("29_solid_grease", m_zoneApplyGrease, task =>
        {
            if (!task.complete)
            {
                PlaySound(m_sounds["30_zoom_fire_put_greese"]);
            }

            m_zoneApplyGrease.Hide();
            m_zoneTipCanWithGrease.Show();
            m_layerSolidGrease.Show();
        });

        var task1 = AddTriggerTask(m_zoneInsertHose, task =>
        {
            m_zoneInsertHose.Hide();
            m_zoneTipFireburner.Hide();
            GameState.Set("30_zoom_fireburner_hose_inserted");

            if (!task.complete)
            {
                PlayAnimWithSound(m_animInsertHose, m_sounds["30_zoom_fire_hose"]).onFinish += delegate { ShowTip("30_zoom_fireburner_insert_hose"); };
            }
            else
            {
                m_animInsertHose.Rewind(true);
            }
        }, Cursor.Type.HandAnimated);        

        // The burner trigger appears only after both the grease task and the hose task finish, and
        // only if the balloon flag is already set at that moment.
        MakeCompositeTask("comp_task", taskApplyGrease, task1).onComplete += task =>
        {
            if (GameState.Has("30_zoom_baloon_ready"))
            {
                m_zoneClickFireburner.Show();
            }
        };

        AddTriggerTask(m_zoneClickFireburner, task => 
        {
            // Lighting hides the can, hose and can-tip, leaving the melting sequence as the
            // visible state; the grease pick-up zone follows it.
            m_zoneClickFireburner.Hide();
            m_zoneTipCanWithGrease.Hide();
            m_animPutCan.Hide();
            m_animInsertHose.Hide();

            if (!task.complete)
            {
                PlayAnimWithSound(m_animMeltGrease, m_sounds["30_zoom_fire_start"]).onFinish += a => m_zoneFindGrease.Show();
            }
            else
            {
                m_animMeltGrease.Show();
                m_animMeltGrease.Rewind(true);
                m_zoneFindGrease.Show();
            }
        }, Cursor.Type.HandAnimated);

        // The can-with-grease sequence's GameObject is what gets collected as 30_grease through
        // the find zone.
        AddFindToolTask("30_grease", m_layerCanWithGrease.gameObject, m_zoneFindGrease, task =>
        {
            GameState.Set("30_zoom_fireburner_can_found");
            DisableAt(ZoomDisablingTime);
        });
    }
}
