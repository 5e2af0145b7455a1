/*
 * Cap zoom over the water surface with one beholder eye and a trigger for the alarm-clock part.
 * The eye is registered under "26_water_surface", so it counts toward that scene's total of two.
 */
using UnityEngine;
using System;

public class Scvene_26_zoom_cap : ZoomSceneWide
{
	[UnityEngine.SerializeField]
	CompositionSequence m_beholder1hide;
	[UnityEngine.SerializeField]
	CompositionSequence m_beholder1come;
	[UnityEngine.SerializeField]
	CompositionSequence m_beholder1idle;

	[UnityEngine.SerializeField]
	ActiveZone m_zoneFindAlarmClockPart;
	
	[UnityEngine.SerializeField]
	ActiveZone m_zoneBeholder1hide;
	[UnityEngine.SerializeField]
	ActiveZone m_zoneBeholder1idle;

	[SerializeField]
	Sprite m_layerAlarmClockPart;
	
	public override void Start ()
	{
		base.Start ();
		
		Beholder.AddBeholderEye
		(
			"26_water_surface", 73,
			m_zoneBeholder1hide, m_beholder1hide, m_beholder1come,
			m_zoneBeholder1idle, m_beholder1idle
			);
		
		
		AddTriggerTask(m_zoneFindAlarmClockPart,
		               delegate(Task task) {
			
			m_zoneFindAlarmClockPart.Hide();
			
			// Scene_26_water_surface.ValidateLayers reads this flag and starts its cutscene when
			// the zoom closes. DisableAt(2f) schedules that close.
			GameState.SetIfNot("26_zoom_cap_find_alarm_clock_part");
			DisableAt(2f);

			IngamePanel.instance.GetClockPart(m_layerAlarmClockPart, 4, delegate() {});
			             
		},
		Cursor.Type.HandAnimated);
	}

}
