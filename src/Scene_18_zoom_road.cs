/*
 * Clicking the chip sets "18_zoom_road_chip_found", hands the chip layer to the clock panel, and
 * disables the zoom after 2 s; the road scene reacts to the flag when the zoom closes.
 */
using UnityEngine;

public class Scene_18_zoom_road : ZoomSceneWide 
{
	//zones to find chip
	[SerializeField] ActiveZone m_zoneFindChip;
	//hidden pic chip
	[SerializeField] Sprite m_layerChip;

	public override void Awake()
	{
		base.Awake();
	}

	public override void Start()
	{
		base.Start();

		AddTriggerTask(m_zoneFindChip, task=>
		{
			m_zoneFindChip.Hide();
			GameState.Set("18_zoom_road_chip_found");			
			IngamePanel.instance.GetClockPart(m_layerChip, 1, delegate() {} );
			DisableAt(2f);
		}, Cursor.Type.HandAnimated);
	}
		

}
