/*
 * Runs a zoom where the diving mask and the flippers are put on the aqualung before it can be
 * taken. Both apply tasks share m_zoneApply and form one composite task. When both are done, that
 * zone gives way to m_zoneFindAqualung, whose find task sets the found flags and closes the zoom.
 * OnWrongTool keeps the two pieces from setting off the wrong-tool response on the shared zone.
 */
using UnityEngine;

public class Scene_14_aqualung : ZoomSceneWide {
    [SerializeField] private ActiveZone m_zoneApply;
    [SerializeField] private ActiveZone m_zoneFindAqualung;
    [SerializeField] private Sprite m_layerMask;
    [SerializeField] private Sprite m_layerFlipeprs;
    [SerializeField] private Sprite m_layerBoloon;

    [SerializeField] private GameContainer m_aqualung;
    
    //===========================================================
    public override void Awake() {
        base.Awake();

        // Stays hidden until the composite task completes, so the aqualung cannot be taken before
        // both pieces are on.
        m_zoneFindAqualung.Hide();

        m_layerMask.Hide();
        m_layerFlipeprs.Hide();

        ShowTipOnClick(m_zoneApply, "14_zoom_aqualung_withoust_all");
    }

    //===========================================================
    public override void Start() {
        base.Start();

        // Handles only clicks made with no tool held; when a tool is held, the apply tasks and
        // OnWrongTool deal with it.
        m_zoneApply.onMouseClick += a => {
            if (GenericPanel<InventoryPanel>.instance.activeTool == null) {
                // With one piece applied, the tip names the other.
                if (!GameState.Has("14_zoom_aqualung_mask_applied") && !GameState.Has("14_zoom_aqualung_flippers_applied")) {
                    ShowTip("14_zoom_aqualung_withoust_all", true);
                }
                else if (GameState.Has("14_zoom_aqualung_flippers_applied")) {
                    ShowTip("14_zoom_aqualung_without_mask", true);
                }
                else {
                    ShowTip("14_zoom_aqualung_without_flippers", true);
                }
            }
        };

        var complete =
        MakeCompositeTask(
            "comp_task",
                AddApplyToolTask("17_diving_mask", m_zoneApply, task => {
                    GameState.Set("14_zoom_aqualung_mask_applied");
                    m_layerMask.Show();
                    // The sound plays only while the task is not yet complete, but the flag and
                    // the layer are set either way.
                    if (!task.complete) {
                        PlaySound(m_sounds["apply_mask"]);
                    }
                }),
                AddApplyToolTask("28_flippers", m_zoneApply, task => {
                    GameState.Set("14_zoom_aqualung_flippers_applied");
                    m_layerFlipeprs.Show();
                    if (!task.complete)
                    {
                    PlaySound(m_sounds["apply_flippers"]);
                    }

                })
        );
        complete.onComplete += a => {
            ShowTip("14_zoom_aqualung_complete", true);
            m_zoneApply.Hide();
            m_zoneFindAqualung.Show();
        };

        AddFindToolTask("14_aqualung", m_aqualung.gameObject, m_zoneFindAqualung, (task) => {
            GameState.Set("14_zoom_aqualung_found");
            // 13_need_find_sphere is set only if the bridge clock part was already found when the
            // aqualung is taken.
            if (GameState.Has("10_zoom_bridge_clock_part_found")) {
                GameState.Set("13_need_find_sphere");
            }
            DisableAt(ZoomDisablingTime);
        });
    }

    public override void OnWrongTool(ApplyToolTask task) {
        var toolName = GenericPanel<InventoryPanel>.instance.activeTool.name;
        // Both apply tasks watch the same zone, so using the mask can also reach the flippers task
        // as a wrong tool: with task.toolName 28_flippers and 17_diving_mask held, it just returns
        // and skips base.OnWrongTool; when the held tool matches the task's own tool, the task is
        // marked complete.
        if (task.trigger == m_zoneApply) {
            if (toolName == "17_diving_mask" || toolName == "28_flippers") {
                if (task.toolName == toolName) {
                    task.complete = true;
                }
                return;
            }
        }
        base.OnWrongTool(task);
    }
}
