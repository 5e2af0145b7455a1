/*
 * Zoom onto the lever slot. Applying the "07_handle" tool hides the slot, shows the handle, plays
 * a sound, sets "06_zoom_handle_inserted", which the platform puzzle waits for, and closes the
 * zoom after ZoomDisablingTime.
 */
using UnityEngine;

public class Scene_06_zoom_handle : ZoomSceneTall {

	[SerializeField] private ActiveZone m_zoneApplyHandle;
	[SerializeField] private Sprite m_layerHandle;

	public override void Awake ()
	{
		base.Awake ();
		m_layerHandle.Hide ();
	}

	public override void Start ()
	{
		base.Start ();

		/// first click on slot of handle
		ShowTipOnClick(m_zoneApplyHandle, "06_zoom_handle_click_slot");
		AddApplyToolTask("07_handle", m_zoneApplyHandle, delegate(Task a) {
			m_zoneApplyHandle.Hide();
			GameState.Set("06_zoom_handle_inserted", true);
			m_layerHandle.Show();
			PlaySound(m_sounds["insert_lever"], false);
			DisableAt(ZoomDisablingTime);
		}, false);
	}
}
