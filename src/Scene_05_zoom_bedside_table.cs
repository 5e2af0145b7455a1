/*
 * Runs the bedside table zoom, where the clock key and the bell must both be applied before the
 * clock can be taken. Each tool has its own apply task and zone. A shared zone covering both spots
 * accepts either tool first and then hides itself, which leaves the other tool's own zone as the
 * way to finish. The composite built from the two apply tasks reveals the take-clock zone in its
 * onComplete handler, and taking the clock flies its sprite to the panel and closes the zoom.
 */
using UnityEngine;

public class Scene_05_zoom_bedside_table : ZoomSceneWide
{
    [SerializeField] private Sprite m_layerClock;
    [SerializeField] private Sprite m_layerKey;
    [SerializeField] private Sprite m_layerBell;
    [SerializeField] private ActiveZone m_zoneApplyKey;
    [SerializeField] private ActiveZone m_zoneTakeClock;
    [SerializeField] private ActiveZone m_zoneApplyBell;
    [SerializeField] private ActiveZone m_zoneDoubleApply;

    public override void Awake()
    {
        base.Awake();
        m_zoneTakeClock.Hide();
        m_layerKey.Hide();
        m_layerBell.Hide();
        ShowTipOnClick(m_zoneDoubleApply, "05_zoom_bedside_table_without_all");
        ShowTipOnClick(m_zoneApplyBell, "05_zoom_bedside_table_without_bell");
        ShowTipOnClick(m_zoneApplyKey, "05_zoom_bedside_table_without_key");
    }

    public override void Start()
    {
        base.Start();

        PlaySound(m_sounds["internoise"]);

        // Both apply callbacks also hide the shared zone, so once one tool is in place only the
        // other tool's own zone stays clickable.
        var apply_key = AddApplyToolTask("05_clock_key", m_zoneApplyKey, task =>
        {
            m_zoneApplyKey.Hide();
            m_zoneDoubleApply.Hide();
            m_layerKey.Show();

            if (!task.complete)
            {
                PlaySound(m_sounds["apply_key"]);
            }
        }, false);

        var apply_bell = AddApplyToolTask("01_bell", m_zoneApplyBell, task =>
        {
            m_zoneApplyBell.Hide();
            m_zoneDoubleApply.Hide();
            m_layerBell.Show();

            if (!task.complete)
            {
                PlaySound(m_sounds["apply_key"]);
            }
        }, false);

        m_zoneDoubleApply.onMouseClick += a =>
        {
            // Clicking with no active tool, or with a tool other than the bell or the clock key,
            // changes nothing in this handler.
            if (InventoryPanel.instance.activeTool != null)
            {
                if (InventoryPanel.instance.activeTool.name == "01_bell")
                {
                    // This repeats by hand what the bell apply task does. It drops the tool, marks
                    // the task complete and records the task's name in GameState. It then reveals
                    // the key zone and shows the tip that the key is still missing.
                    InventoryPanel.instance.activeTool.state = 0;
                    InventoryPanel.instance.DropActiveTool(false, true);
                    InventoryPanel.Reload(true);
                    apply_bell.complete = true;
                    GameState.Set(apply_bell.name);
                    m_zoneDoubleApply.Hide();
                    m_zoneApplyBell.Hide();
                    m_layerBell.Show();
                    m_zoneApplyKey.Show();

                    ShowTip("05_zoom_bedside_table_without_key");
                }
                else if(InventoryPanel.instance.activeTool.name == "05_clock_key")
                {
                    // This is the mirror case for the key: the key task is marked and recorded,
                    // and then the bell zone and its tip are shown instead.
                    InventoryPanel.instance.activeTool.state = 0;
                    InventoryPanel.instance.DropActiveTool(false, true);
                    InventoryPanel.Reload(true);
                    apply_key.complete = true;
                    GameState.Set(apply_key.name);
                    m_zoneDoubleApply.Hide();
                    m_zoneApplyKey.Hide();
                    m_layerKey.Show();
                    m_zoneApplyBell.Show();

                    ShowTip("05_zoom_bedside_table_without_bell");
                }
            }
        };

        AddTriggerTask(m_zoneTakeClock, task =>
        {
            m_zoneTakeClock.Hide();
            if (!task.complete)
            {
                PlaySound("common/clock_fly");
                // The clock sprite flies to a fixed panel position over ZoomDisablingTime. The
                // clock is activated in the panel only when the flight callback runs, and the zoom
                // disables itself after two seconds.
                ToolFoundScreen.FlyToPanel(m_layerClock, ZoomDisablingTime, new Vector3(1900f, 135f, -5750f), (tfs) =>
                {
                    IngamePanel.instance.ActivateClock();
                });

                this.DisableAt(2f);
            }
        }, Cursor.Type.HandAnimated);

        MakeCompositeTask("comp_task", apply_key, apply_bell).onComplete += a =>
        {
            m_zoneTakeClock.Show();
        };
    }

    protected override void OnFirstVisit()
    {
        base.OnFirstVisit();
        ShowTip("05_bedside_table");
    }
}
