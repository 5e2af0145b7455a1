/*
 * Zoom on the first cocoon with two jobs: pick up "106_fridge_handle" and place any of the four
 * mirror items. Placing a mirror sets "106_apply_mirror_1", which the main spider scene reads. The
 * zoom disables itself when the second of the two jobs finishes, whichever that is.
 */
using System.Collections.Generic;
using UnityEngine;

public class scene_106_zoom_cocon_1 : ZoomSceneTall
{
    // Secrets
    [SerializeField]
    private Sprite m_layerMirror;

    // FindTask
    [SerializeField]
    private Sprite m_layerHandle;
    [SerializeField]
    private ActiveZone m_zoneFindHandle;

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

        // The callback checks the mirror flag so that taking the handle last also closes the zoom.
        FindToolTask ft = this.AddFindToolTask("106_fridge_handle", m_layerHandle.gameObject, m_zoneFindHandle, (task) =>
        {
            if (GameState.Has("106_apply_mirror_1")) DisableAt(ZoomDisablingTime);

            if (!task.complete) GameState.Set("104_need_open_fridge_door");
        });

        ShowTipOnClick(m_zoneApplyMirror, new[] { "not_tip" });

        // One apply task is created per mirror item, "103_mirror_0" to "103_mirror_3", all on the
        // same zone, so any of them is accepted. The first one applied hides the zone.
        for (int i = 0; i <= 3; i++)
        {
            Task task = this.AddApplyToolTask("103_mirror_" + i, m_zoneApplyMirror, (task2) =>
            {
                m_zoneApplyMirror.Hide();

                GameState.SetIfNot("106_apply_mirror_1");

                m_layerMirror.Show();

                if (ft.complete) DisableAt(ZoomDisablingTime);
            });

            m_tasks.Add((ApplyToolTask)task);
        }
    }

    /// <summary>
    /// Using a mirror item on the mirror zone gives no wrong-tool response; every other mismatch
    /// goes to the base handling.
    /// </summary>
    public override void OnWrongTool(ApplyToolTask task)
    {
        if (task.trigger == m_zoneApplyMirror && GenericPanel<InventoryPanel>.instance.activeTool != null && GenericPanel<InventoryPanel>.instance.activeTool.name.Contains("103_mirror_")) return;
        else base.OnWrongTool(task);
    }
}
