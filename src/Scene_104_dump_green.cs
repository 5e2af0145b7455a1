/*
 * Drives the green dump location. It has three level portals, zooms into a fridge and a box, and
 * beholder eyes 122 to 124. Whether the fridge is open is stored as the 104_apply_handle flag,
 * which the fridge zoom sets. ValidateLayers turns that flag into two opposite layouts: either the
 * fridge zoom is available, or the polar portal and open door appear. It runs at the end of Start
 * and after each zoom closes, so the scene updates right after the handle is applied.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class scene_104_dump_green : QuestScene {
	[SerializeField] private ActiveZone m_portalForwardEntranceGreen;
	[SerializeField] private ActiveZone m_portalBack;
	[SerializeField] private ActiveZone m_portalPolar;
	[SerializeField] private ActiveZone m_zoneZoomBox;
	[SerializeField] private ActiveZone m_zoneZoomFridge;
	[SerializeField] private ActiveZone m_zonePlaneTip;
	[SerializeField] private Sprite m_layerDoor;
	[SerializeField] private Sprite m_com1;
	[SerializeField] private Sprite m_com2;
	[SerializeField] private Sprite m_com3;
	
	[SerializeField] private Sprite m_hide1;
	[SerializeField] private Sprite m_hide2;
	[SerializeField] private Sprite m_hide3;
	[SerializeField] private Sprite m_idle1;
	[SerializeField] private Sprite m_idle2;
	[SerializeField] private Sprite m_idle3;

	[SerializeField] private ActiveZone m_zoneHide1;
	[SerializeField] private ActiveZone m_zoneHide2;
	[SerializeField] private ActiveZone m_zoneHide3;
	[SerializeField] private ActiveZone m_zoneIdle1;
	[SerializeField] private ActiveZone m_zoneIdle2;
	[SerializeField] private ActiveZone m_zoneIdle3;

	public override void Awake() {
		base.Awake();
		// The back portal uses a move-down cursor, and both forward portals use move-up cursors.
		CreateLevelLink(m_portalBack, "102_dreamworld_green", Cursor.Type.MoveDown);
		CreateLevelLink(m_portalForwardEntranceGreen, "105_entrance_green", Cursor.Type.MoveUp);
		// The polar link is created here, but ValidateLayers decides whether its zone is visible.
		CreateLevelLink(m_portalPolar, "107_polar", Cursor.Type.MoveUp);
		CreateZoomLink(m_zoneZoomFridge, "104_zoom_fridge");
		CreateZoomLink(m_zoneZoomBox, "104_zoom_box");
	}

	public override void Start() {
		base.Start();
		Beholder.AddBeholderEye(name, 122, m_zoneHide1, m_hide1, m_com1, m_zoneIdle1, m_idle1);
		Beholder.AddBeholderEye(name, 123, m_zoneHide2, m_hide2, m_com2, m_zoneIdle2, m_idle2);
		Beholder.AddBeholderEye(name, 124, m_zoneHide3, m_hide3, m_com3, m_zoneIdle3, m_idle3);
		// This count must match the three eyes registered above.
		Beholder.SetLevelBeholdersCount(name, 3);
		ShowTipOnClick(m_zonePlaneTip, "104_dump_green_plane_click");
		ValidateLayers();
	}

	/// <summary>
	/// This tip appears on the first visit only.
	/// </summary>
	protected override void OnFirstVisit() {
		base.OnFirstVisit();
		ShowTip("104_dump_green_first_visit", true);
	}

	/// <summary>
	/// The fridge zoom sets 104_apply_handle, so the door state is checked again whenever a zoom
	/// closes.
	/// </summary>
	public override void OnZoomClose(ZoomScene zoom) {
		base.OnZoomClose(zoom);
		ValidateLayers();
	}

	/// <summary>
	/// Each branch sets all three objects, so the result depends only on the current flag. With the
	/// flag set, the fridge zoom is hidden and the portal and door are shown. Without it, the
	/// reverse holds.
	/// </summary>
	private void ValidateLayers() {
		if (GameState.Has("104_apply_handle")) {
			m_zoneZoomFridge.Hide();
			m_portalPolar.Show();
			m_layerDoor.Show();
		}
		else {
			m_zoneZoomFridge.Show();
			m_portalPolar.Hide();
			m_layerDoor.Hide();
		}
	}
}
