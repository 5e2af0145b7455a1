/*
 * Runs the balloon zoom. The 29_hose and 32_valve tools are both applied to one shared zone, in
 * either order. Once both are in, a composite task swaps that zone for a valve-turning trigger.
 * Turning the valve sets the flags that the fireburner zoom and its hint depend on, then disables
 * the zoom. Clicking the shared zone with no tool shows a tip for whatever is still missing, and
 * OnWrongTool keeps the two tasks on that zone from rejecting each other's tool.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scene_30_zoom_baloon : ZoomSceneTall
{
    [SerializeField] private ActiveZone          m_zoneApply;
    [SerializeField] private ActiveZone          m_zoneTurnValve;
    [SerializeField] private CompositionSequence m_animHoseInsert;
    [SerializeField] private CompositionSequence m_animValveInsert;
    [SerializeField] private CompositionSequence m_animTurnValve;

    public override void Awake()
    {
        base.Awake();

        // The valve-turn zone and sequence appear only through the valve task and the composite
        // task.
        m_zoneTurnValve.Hide();
        m_animTurnValve.StopAndHide();
        m_animHoseInsert.Stop();
        m_animValveInsert.Stop();
    }

    public override void Start()
    {
        base.Start();
        PlaySound(m_sounds["30_internoise"], true);

        // Index order matters: 0 and 1 are the nothing-applied tips, 2 is shown once the valve is
        // in, and 3 once the hose is in.
        var tips = new List<string>();
        tips.Add("30_zoom_ballon_click_without_all");
        tips.Add("30_zoom_ballon_click_without_all_1");
        tips.Add("30_zoom_ballon_click_without_hose");
        tips.Add("30_zoom_ballon_click_without_valve");

        m_zoneApply.onMouseClick += a =>
        {
            if (InventoryPanel.instance.activeTool == null)
            {
                if (!GameState.Has("30_zoom_baloon_hose_inserted") && !GameState.Has("30_zoom_baloon_valve_applied"))
                {
                    // Randomizer.Int(0, 1) chooses between the first two tips.
                    ShowTip(tips[Randomizer.Int(0, 1)]);
                }

                // With only the valve applied, tip 2 shows; with only the hose, tip 3. Once both
                // flags are set, the composite task has already hidden this zone.
                if (GameState.Has("30_zoom_baloon_valve_applied"))
                {
                    ShowTip(tips[2]);
                }

                if (GameState.Has("30_zoom_baloon_hose_inserted"))
                {
                    ShowTip(tips[3]);
                }
            }
        };

        var taskHose = AddApplyToolTask("29_hose", m_zoneApply, task =>
        {
            GameState.Set("30_zoom_baloon_hose_inserted");

            if (!task.complete)
            {
                PlayAnimWithSound(m_animHoseInsert, m_sounds["insert_hose"]).onFinish += a => ShowTip("30_zoom_ballon_after_hose_inserted");
            }
            else
            {
                // On restore, the hose sequence is rewound instead of played, with no sound or
                // tip.
                m_animHoseInsert.Rewind(true);
            }
        });

        var taskValve = AddApplyToolTask("32_valve", m_zoneApply, task =>
        {
            GameState.Set("30_zoom_baloon_valve_applied");

            if (!task.complete)
            {
                PlayAnimWithSound(m_animValveInsert, m_sounds["insert_valve"]).onFinish += delegate
                {
                    m_animValveInsert.Hide();
                    // The insertion sequence is swapped for the valve-turn sequence, rewound and
                    // shown, ready for the turn trigger.
                    m_animTurnValve.Rewind(false);
                    m_animTurnValve.Show();
                };
            }
            else
            {
                m_animValveInsert.Hide();
                m_animTurnValve.Rewind(false);
                m_animTurnValve.Show();
            }
        });

        var degenerateTask = MakeCompositeTask("comp_tsk", taskHose, taskValve);

        // Finishing both apply tasks, in either order, retires the shared zone and exposes the
        // valve trigger.
        degenerateTask.onComplete += task => { m_zoneApply.Hide(); m_zoneTurnValve.Show(); };

        var task1 = AddTriggerTask(m_zoneTurnValve, task =>
        {
            m_zoneTurnValve.Hide();

            GameState.Set("30_zoom_baloon_ready");
            // The fireburner zoom registers 30_to_30_zoom_fireburner as its hint key and clears it
            // in its own Start.
            GameState.Set("30_to_30_zoom_fireburner");

            if (!task.complete)
            {
                PlayAnimWithSound(m_animTurnValve, m_sounds["turn_valve"]).onFinish += delegate { DisableAt(ZoomDisablingTime); };
            }
            else
            {
                DisableAt(ZoomDisablingTime);
            }
        }, Cursor.Type.HandAnimated);
    }

    /// <summary>
    /// Both apply tasks listen on m_zoneApply, so applying one of the two tools also reaches the
    /// other task as a wrong tool. For those two tools on this zone, the base handling is skipped,
    /// and a task is marked complete only when its own toolName matches. Any other tool, or any
    /// other trigger, falls through to base.OnWrongTool.
    /// </summary>
    public override void OnWrongTool(ApplyToolTask task)
    {
        var name = InventoryPanel.instance.activeTool.name;

        if ((task.trigger == m_zoneApply) && (name == "29_hose" || name == "32_valve"))
        {
            if (task.toolName == name)
            {
                task.complete = true;
            }

            return;
        }

        base.OnWrongTool(task);
    }
}
