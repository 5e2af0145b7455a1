/// <summary>
/// Two nearly identical zoom views, each accepting one buoy tool on a rope point: "25_buoy_1",
/// granted by Scene_25_old_ship, here, and "25_buoy_2", found in Scene_25_zoom_buoy, in the second
/// class. Each hides its rope layer in Awake and registers the apply task in Start. On success the
/// callback hides the target zone, records a GameState flag, reveals the rope and closes the zoom
/// after ZoomDisablingTime.
/// </summary>
public class Scene_24_zoom_bat_handle_1 : ZoomSceneWide
{
	public override void Awake()
	{
		base.Awake ();

		m_layerRope.Hide();

		ShowTipOnClick(m_zoneApplyBuoy, new string[] {
			"24_zoom_bat_handle_1_click",
			"24_zoom_bat_handle_1_click_1"
		});
	}
	
	public override void Start()
	{
		base.Start ();

		PlaySound(m_sounds["internoce"], true);

		AddApplyToolTask("25_buoy_1", m_zoneApplyBuoy, delegate(Task task) {
			
			m_zoneApplyBuoy.Hide();

			GameState.SetIfNot("24_zoom_bat_handle_1_buoy_applyed");

			m_layerRope.Show();

			// The rope sound plays only when task.complete is false; when the callback runs for an
			// already completed task it restores the visuals silently.
			if (!task.complete) {
				PlaySound(m_sounds["apply_rope"], false);
			}
			
			DisableAt(ZoomDisablingTime);
			
		}, false);
	}
	
	[UnityEngine.SerializeField]
	ActiveZone m_zoneApplyBuoy;
	[UnityEngine.SerializeField]
	Sprite m_layerRope;

}

public class Scene_24_zoom_bat_handle_2 : ZoomSceneWide
{
	[UnityEngine.SerializeField]
	Sprite m_layerRope;
    [UnityEngine.SerializeField]
    ActiveZone m_zoneApplyBuoy;

	public override void Awake()
	{
		base.Awake ();

		m_layerRope.Hide();

		ShowTipOnClick(m_zoneApplyBuoy, new string[] {
			"24_zoom_bat_handle_2_click"
		});
	}
	
	public override void Start()
	{
		base.Start ();
		
		PlaySound(m_sounds["internoce"], true);
		
		AddApplyToolTask("25_buoy_2", m_zoneApplyBuoy, delegate(Task task) {
			
			m_zoneApplyBuoy.Hide();
			
			GameState.SetIfNot("24_zoom_bat_handle_2_buoy_applyed");
			
			m_layerRope.Show();

			if (!task.complete) {
				PlaySound(m_sounds["apply_rope"], false);
			}
			
			DisableAt(ZoomDisablingTime);
			
		}, false);
	}

}
