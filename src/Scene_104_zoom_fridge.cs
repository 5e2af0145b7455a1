/*
 * Handles the fridge zoom. Applying the handle tool sets 104_apply_handle, which the dump scene
 * uses to open its polar portal. It also clears the mini-quest hint state, plays a sound, and
 * swaps to the open-door layer after a timer.
 */
using UnityEngine;

public class Scene_104_zoom_fridge : ZoomSceneTall {
	[SerializeField] private Sprite m_layerDoorClose;
	[SerializeField] private Sprite m_layerDoorOpen;
	[SerializeField] private Sprite m_layerHandle;
	[SerializeField] private ActiveZone m_zoneApplyHandle;

	public override void Awake() {
		base.Awake();
		// The hint is keyed by the handle zone's name and the state 104_need_open_fridge_door,
		// which the task callback removes.
		GlobalHint.RegisterMiniQuestInfo(name, m_zoneApplyHandle.name, "104_need_open_fridge_door");
	}

	public override void Start() {
		base.Start();
		m_layerDoorClose.Show();
		m_layerDoorOpen.Hide();
		m_layerHandle.Hide();
		ShowTipOnClick(m_zoneApplyHandle, "104_zoom_fridge_click_1", "104_zoom_fridge_click_2");
		AddApplyToolTask("106_fridge_handle", m_zoneApplyHandle, task => {
			m_zoneApplyHandle.Hide();
			m_layerHandle.Show();
			GameState.Set("104_apply_handle");
			GameState.Remove("104_need_open_fridge_door");
			PlaySound(m_sounds["apply_handle"], false);
			// After 0.75 seconds, the closed door and handle are replaced by the open door.
			AddTimer(0.75f, timer => {
				m_layerDoorClose.Hide();
				m_layerHandle.Hide();
				m_layerDoorOpen.Show();
			});
			DisableAt(ZoomDisablingTime);
		});
	}
}
