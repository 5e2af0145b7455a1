/*
 * Zoom on a locked TV table. Applying the "06_key" tool inserts the key, swaps the key layers and
 * reveals the turn zone. Turning the key sets the door-opened flag, shows the turned key and
 * closes the zoom. Both the locked-tip zone and the apply zone show the same locked tip when
 * clicked.
 */
using UnityEngine;

public class Scene_07_zoom_tv_table : ZoomSceneTall {
	[SerializeField] private ActiveZone m_zoneApplyKey;
	[SerializeField] private ActiveZone m_zoneTurnKey;
	[SerializeField] private ActiveZone m_zoneTipClosed;

	[SerializeField] private Sprite m_layerKeyInserted;
	[SerializeField] private Sprite m_layerKeyInsertedShadow;
	[SerializeField] private Sprite m_layerKeyTurned;
	[SerializeField] private Sprite m_layerKeyTurnedShadow;

	public override void Awake() {
		base.Awake();

		// These start hidden so that only the key steps reveal them.
		m_zoneTurnKey.Hide();
		m_layerKeyInserted.Hide();
		m_layerKeyInsertedShadow.Hide();
		m_layerKeyTurned.Hide();
		m_layerKeyTurnedShadow.Hide();
	}

	public override void Start() {
		base.Start();

		ShowTipOnClick(m_zoneTipClosed, new string[] { "07_zoom_tv_table_locked" });
		ShowTipOnClick(m_zoneApplyKey, new string[]{ "07_zoom_tv_table_locked"});

		AddApplyToolTask("06_key", m_zoneApplyKey, (task) => {
			GameState.Set("07_zoom_tv_table_key_inserted");
			m_zoneTipClosed.Hide();
			m_zoneApplyKey.Hide();
			m_layerKeyInserted.Show();
			m_layerKeyInsertedShadow.Show();
			m_zoneTurnKey.Show();
			// The insert sound is skipped when the task is already complete, so restoring the
			// state stays silent.
			if(!task.complete)
				PlaySound(m_sounds["insert_key"]);

		}, false);

		AddTriggerTask(m_zoneTurnKey, (task) => {
			// The door flag is set with an explicit true, then the zoom closes after
			// ZoomDisablingTime.
			GameState.Set("07_zoom_tv_table_door_opened", true);
			PlaySound(m_sounds["turn_key"]);
			m_zoneTurnKey.Hide();
			m_layerKeyInserted.Hide();
			m_layerKeyInsertedShadow.Hide();
			m_layerKeyTurned.Show();
			m_layerKeyTurnedShadow.Show();
			DisableAt(ZoomDisablingTime);

		}, Cursor.Type.HandAnimated);
	}
}
