/*
 * Main old-ship location that hands out tools based on progress recorded elsewhere. Start
 * registers three beholder eyes and the flashlight apply task, and a live use of that task loads
 * the hidden-object scene. ValidateLayers runs at Start and after every zoom closes. It reads
 * GameState flags set by the hidden-object scene and the zooms, grants the rope and the right buoy
 * ("25_buoy_1"), and shows or hides the rope and buoy layers.
 */
using System;

public class Scene_25_old_ship : QuestScene {

	[UnityEngine.SerializeField]
	CompositionElement m_animRightBuoy;
	[UnityEngine.SerializeField]
	GameContainer m_animLeftBuoy;

	[UnityEngine.SerializeField]
	ActiveZone m_portal_23_Batiscaf;
	[UnityEngine.SerializeField]
	ActiveZone m_zoneZoomBuoy;
	[UnityEngine.SerializeField]
	ActiveZone m_zoneZoomBoat;
	[UnityEngine.SerializeField]
	ActiveZone m_zoneOldShipHo;
	[UnityEngine.SerializeField]
	ActiveZone m_zoneApplyFlashlight;

	[UnityEngine.SerializeField]
	Sprite m_layerRightBuoy;
	[UnityEngine.SerializeField]
	Sprite m_layerLeftBuoy;
	[UnityEngine.SerializeField]
	Sprite m_layerRope;

	[UnityEngine.SerializeField]
	CompositionSequence m_beholder1hide;
	[UnityEngine.SerializeField]
	CompositionSequence m_beholder1come;
	[UnityEngine.SerializeField]
	CompositionSequence m_beholder1idle;

	[UnityEngine.SerializeField]
	CompositionSequence m_beholder2hide;
	[UnityEngine.SerializeField]
	CompositionSequence m_beholder2come;
	[UnityEngine.SerializeField]
	CompositionSequence m_beholder2idle;

	[UnityEngine.SerializeField]
	CompositionSequence m_beholder3hide;
	[UnityEngine.SerializeField]
	CompositionSequence m_beholder3come;
	[UnityEngine.SerializeField]
	CompositionSequence m_beholder3idle;

	[UnityEngine.SerializeField]
	ActiveZone m_zoneBeholder1hide;
	[UnityEngine.SerializeField]
	ActiveZone m_zoneBeholder1idle;

	[UnityEngine.SerializeField]
	ActiveZone m_zoneBeholder2hide;
	[UnityEngine.SerializeField]
	ActiveZone m_zoneBeholder2idle;

	[UnityEngine.SerializeField]
	ActiveZone m_zoneBeholder3hide;
	[UnityEngine.SerializeField]
	ActiveZone m_zoneBeholder3idle;

	public override void Awake()
	{
		base.Awake ();


		CreateZoomLink(m_zoneZoomBuoy, "25_zoom_buoy");
		CreateZoomLink(m_zoneZoomBoat, "25_zoom_boat");
		CreateHOLink(m_zoneOldShipHo, "25_old_ship_ho");
		CreateLevelLink(m_portal_23_Batiscaf, "23_Batiscaf", Cursor.Type.MoveDown);
		
		// The hidden-object link zone stays hidden until the flashlight callback runs with
		// task.complete true, or stays hidden for good once the hidden-object scene is done.
		m_zoneOldShipHo.Hide();

		m_layerRope.Hide();
		
		ShowTipOnClick(m_zoneApplyFlashlight, new string[] {
			"25_hole_click"
		});
	}

	public override void Start()
	{
		base.Start ();
		
		PlaySound(m_sounds["internoce"], true);

		Beholder.AddBeholderEye
		(
			name, 69,
			m_zoneBeholder1hide, m_beholder1hide, m_beholder1come,
			m_zoneBeholder1idle, m_beholder1idle
			);

		Beholder.AddBeholderEye
		(
			name, 70,
			m_zoneBeholder2hide, m_beholder2hide, m_beholder2come,
			m_zoneBeholder2idle, m_beholder2idle
			);

		Beholder.AddBeholderEye
		(
			name, 71,
			m_zoneBeholder3hide, m_beholder3hide, m_beholder3come,
			m_zoneBeholder3idle, m_beholder3idle
			);
		
		// Three matches the three eyes registered just above.
		Beholder.SetLevelBeholdersCount(name, 3);

		AddApplyToolTask("24_flashlight", m_zoneApplyFlashlight, delegate(Task task) {
			
			// A fresh flashlight use jumps straight into the hidden-object level. An already
			// completed task only re-exposes the zone that Awake linked to that level.
			if (!task.complete) {
				App.LoadLevel("25_old_ship_ho");
			} else {
				m_zoneOldShipHo.Show();
			}
		}, false);

		ValidateLayers();
	}

	public override void OnZoomClose(ZoomScene zoom) {
		base.OnZoomClose (zoom);
		
		ValidateLayers();
	}

	public void ValidateLayers() {

		// This flag is set by Scene_25_old_ship_ho.OnComplete. Once it exists, both ways into the
		// hidden-object scene are hidden.
		if (GameState.Has("25_old_ship_ho_complpite")) {
			
			m_zoneOldShipHo.Hide();
			m_zoneApplyFlashlight.Hide();

			// SetIfNot gates the rope reward so "25_rope" is granted once, and the timer delays
			// the found screen by one second. The rope is later applied in Scene_25_zoom_buoy.
			if (GameState.SetIfNot("25_old_ship_rope_found")) {
				AddTimer(1f, delegate(Timer timer) {

					ToolFoundScreen.Show(Tools.Add("25_rope"), delegate(ToolFoundScreen callback) {

						InventoryPanel.Reload(true);

					}, true);

				});
			}
		}


		if (GameState.Has("25_right_bouy_found")) {
			m_layerRightBuoy.Hide();
			m_animRightBuoy.Hide();
		} else {
			// The right buoy is granted on the first validation after the boat zoom's disabled
			// flag appears: its sprite flies to the panel and "25_buoy_1" is added. Later passes
			// take the branch above and only hide its layers.
			if (GameState.Has("25_zoom_boat_disabled")) {

				if (GameState.SetIfNot("25_right_bouy_found")) {
					
					ToolFoundScreen.FlyToPanel(m_layerRightBuoy, delegate(ToolFoundScreen tfs) {
						
						m_animRightBuoy.Hide();
						
						Tools.Add("25_buoy_1");
						
						InventoryPanel.Reload(true);
						
					});
					
				}

			}

		}

		// This flag is set by the rope task in Scene_25_zoom_buoy.
		if (GameState.Has("25_zoom_buoy_apply_rope")) {
			m_layerRope.Show();
		}

		// Once this flag exists, the left buoy's sprite and animation are hidden on every
		// validation.
		if (GameState.Has("25_zoom_buoy_disabled")) {
			m_layerLeftBuoy.Hide();
			m_animLeftBuoy.Hide();
		}
	}

}
