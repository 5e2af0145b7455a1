/*
 * Zoom on a torn wire with three tasks: find the ring, tape the wire and plug it in.
 * EverythingDone checks the taped and plugged flags and, when both are present, also sets
 * "07_zoom_wire_socket_ready", which the panel zoom reads. The zoom closes once the socket is
 * ready and the ring is in Tools.
 */
using UnityEngine;

public class Scene_07_zoom_wire : ZoomSceneWide {

	[SerializeField] Sprite m_layerPlugIn;
	[SerializeField] Sprite m_layerPlugOut;
	[SerializeField] Sprite m_layerWireTaped;
	[SerializeField] Sprite m_layerWireTorn;
	[SerializeField] Sprite m_layerRing;
	[SerializeField] Sprite m_layerRingShadow;
	[SerializeField] ActiveZone m_zonePlugIn;
	[SerializeField] ActiveZone m_zoneApplyTape;
	[SerializeField] ActiveZone m_zoneFindRing;

	public override void Awake() {
		base.Awake();

		m_layerPlugIn.Hide();
		m_layerWireTaped.Hide();
	}

	public override void Start() {
		base.Start();

		ShowTipOnClick(m_zoneApplyTape, new string[] { "07_zoom_wire_torn_1", "07_zoom_wire_torn_2" });

		AddFindToolTask("06_ring", m_layerRing.gameObject, m_zoneFindRing, (task) => {
			m_layerRingShadow.Hide();
			// Here only the socket check is applied; the tape and plug callbacks also require
			// "06_ring" in Tools before closing.
			if (EverythingDone()) {
				DisableAt(ZoomDisablingTime);
			}
		});

		AddApplyToolTask("07_insulating_tape", m_zoneApplyTape, (task) => {
			m_zoneApplyTape.Hide();
			GameState.Set("07_zoom_wire_taped");
			// No tape sound when the task is already complete.
			if(!task.complete)
				PlaySound(m_sounds["apply_insulating_tape"]);
			m_layerWireTorn.Hide();
			m_layerWireTaped.Show();
			if (EverythingDone() && Tools.Have("06_ring")) {
				DisableAt(ZoomDisablingTime);
			}
		}, false);

		AddTriggerTask(m_zonePlugIn, (task) => {
			m_zonePlugIn.Hide();
			GameState.Set("07_zoom_wire_pluged_in");
			m_layerPlugOut.Hide();
			m_layerPlugIn.Show();
			if(!task.complete)
				PlaySound(m_sounds["plug_in"]);
			// Whichever of the three tasks finishes last triggers the close.
			if (EverythingDone() && Tools.Have("06_ring")) {
				DisableAt(ZoomDisablingTime);
			}
		}, Cursor.Type.HandAnimated);
	}

	/// <summary>
	/// Not a pure check: a true result also writes "07_zoom_wire_socket_ready". With only the taped
	/// flag set, it returns false and writes nothing.
	/// </summary>
	private bool EverythingDone () {
		if (GameState.Has("07_zoom_wire_taped") && GameState.Has("07_zoom_wire_pluged_in")) {
			GameState.Set("07_zoom_wire_socket_ready");
			return true;
		}
		return false;
	}
}
