/*
 * Lets the player cut a rope in a zoom view by applying the scythe, which sets the rope-cut flag,
 * plays the cut animation and disables the zoom once that animation has played.
 */
using UnityEngine;
using Inspiration.Task;

public class Scene_11_zoom_post : ZoomSceneTall {

    #region IBACKGROUND

    public override void Awake() {
        base.Awake();
		m_animCut.Stop();
        ShowTipOnClick(m_zoneScythe, "11_zoom_post_rope_click");
    }

    public override void Start() {
        base.Start();

        // multiuse is passed to the apply task and also decides whether the scythe is dropped from
        // the inventory after use; it becomes false once the 10_zoom_post_rope_cut flag exists.
        bool multiuse = true;

        if (GameState.Has("10_zoom_post_rope_cut")) {
            multiuse = false;
        }

        AddApplyToolTask("12_scythe", m_zoneScythe, delegate(Task task) {
            m_zoneScythe.Hide();
            GameState.Set("11_zoom_post_rope_cut");

            if (multiuse) {
                GenericPanel<InventoryPanel>.instance.DropActiveTool(true, true);
            }

            if (!task.complete) {
            	PlayAnimWithSound(m_animCut, "10/10_rope_cut", false);
                // The delay adds the cut animation's duration, so the zoom is disabled only after
                // the animation has had time to play.
                DisableAt(Scene_11_zoom_post.ZoomDisablingTime + m_animCut.duration);
            }
        }, multiuse);
    }

    #endregion

    #region FIELDS

    [SerializeField] private ActiveZone m_zoneScythe;
	[SerializeField] private CompositionSequence m_animCut;

    #endregion
}
