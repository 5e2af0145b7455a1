/*
 * Zoom on the third cocoon. Placing any of the four mirror items sets "106_apply_mirror_3" for the
 * main spider scene and closes the zoom at once, since there is nothing here to pick up.
 */
using System.Collections.Generic;
using UnityEngine;

public class scene_106_zoom_cocon_3 : ZoomSceneTall
{
    // Secrets
    [SerializeField]
    private Sprite m_layerMirror;

    // ApplyTask
    [SerializeField]
    private ActiveZone m_zoneApplyMirror;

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

        // Each mirror item gets its own apply task on the shared zone, so whichever mirror the
        // player holds works.
        for (int i = 0; i <= 3; i++)
        {
            Task task = this.AddApplyToolTask("103_mirror_" + i, m_zoneApplyMirror, (task2) =>
            {
                this.m_zoneApplyMirror.Hide();

                GameState.SetIfNot("106_apply_mirror_3");

                this.m_layerMirror.Show();

                this.DisableAt(ZoomDisablingTime);
            });

            m_tasks.Add((ApplyToolTask)task);
        }
    }

    /// <summary>
    /// A mirror item on the mirror zone triggers no wrong-tool response.
    /// </summary>
    public override void OnWrongTool(ApplyToolTask task)
    {
        if (task.trigger == m_zoneApplyMirror && GenericPanel<InventoryPanel>.instance.activeTool != null && GenericPanel<InventoryPanel>.instance.activeTool.name.Contains("103_mirror_")) return;
        else base.OnWrongTool(task);
    }
}
