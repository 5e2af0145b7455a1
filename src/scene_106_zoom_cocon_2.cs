/*
 * Zoom on the second cocoon, built like the first: pick up "106_stone" and place any mirror item,
 * which sets "106_apply_mirror_2" for the main spider scene. Whichever of the two jobs finishes
 * last disables the zoom.
 */
using System.Collections.Generic;
using UnityEngine;

public class scene_106_zoom_cocon_2 : ZoomSceneTall
{
    // Secrets
    [SerializeField]
    private Sprite m_layerMirror;

    // ApplyTask
    [SerializeField]
    private ActiveZone m_zoneApplyMirror;

    // FindTask
    [SerializeField]
    private Sprite m_lauerStone;
    [SerializeField]
    private ActiveZone m_zoneFindStone;

    private List<ApplyToolTask> m_tasks = new List<ApplyToolTask>();

    public override void Awake()
    {
        base.Awake();
        m_layerMirror.Hide();
    }

    public override void Start()
    {
        base.Start();

        ShowTipOnClick(m_zoneApplyMirror, new[] { "not_tip" });

        // Checking the mirror flag lets a stone pickup made after the mirror close the zoom.
        FindToolTask ft = this.AddFindToolTask("106_stone", m_lauerStone.gameObject, m_zoneFindStone, (task) =>
        {
            if (GameState.Has("106_apply_mirror_2")) DisableAt(ZoomDisablingTime);
        });

        // Four apply tasks share one zone, one per mirror item, so any mirror completes the job.
        for (int i = 0; i <= 3; i++)
        {
            Task task = this.AddApplyToolTask("103_mirror_" + i, m_zoneApplyMirror, (task2) =>
            {
                m_zoneApplyMirror.Hide();

                GameState.SetIfNot("106_apply_mirror_2");
                m_layerMirror.Show();

                if (ft.complete) DisableAt(ZoomDisablingTime);
            });

            m_tasks.Add((ApplyToolTask)task);
        }
    }

    /// <summary>
    /// A mirror item on the mirror zone is silently ignored instead of treated as a wrong tool.
    /// </summary>
    public override void OnWrongTool(ApplyToolTask task)
    {
        if (task.trigger == m_zoneApplyMirror && GenericPanel<InventoryPanel>.instance.activeTool != null && GenericPanel<InventoryPanel>.instance.activeTool.name.Contains("103_mirror_")) return;
        else base.OnWrongTool(task);
    }
}
