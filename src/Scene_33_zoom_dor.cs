/*
 * Applying the pin sets "33_open_dor" and closes the zoom, after which the hotel room opens its
 * door.
 */
using UnityEngine;

public class Scene_33_zoom_dor : ZoomSceneTall
{
	[SerializeField]ActiveZone m_zoneApplyPin;

	public override void Awake ()
	{
		base.Awake();
	}

	public override void Start ()
	{
		base.Start();

		ShowTipOnClick(m_zoneApplyPin, "33_zoom_dor_click");

		AddApplyToolTask("33_pin",m_zoneApplyPin, (Task task) => 
			{
				GameState.Set ("33_open_dor");
				Disable();
			},false);
	}
}
