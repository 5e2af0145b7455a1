/*
 * Zoom on the box. Clicking the chip zone gives the chip clock part through IngamePanel and sets
 * "27_zoom_box_chip_find". The crowbar zone and the open top layer are hidden in Awake, and no
 * shown code here reveals them.
 */
using UnityEngine;

public class Scene_27_zoom_box : ZoomSceneWide
{
	[SerializeField] Sprite m_layerTopOpen;
	[SerializeField] Sprite m_layerTopClose;
	[SerializeField] Sprite m_layerChip;

	[SerializeField] ActiveZone m_zoneApplyCrowbar;
	[SerializeField] ActiveZone m_zoneFindChip;

	override public void Awake()
	{
		base.Awake();
		m_layerTopOpen.Hide();
		m_zoneApplyCrowbar.Hide();
	}

	override public void Start()
	{
		base.Start();
		AddTriggerTask(m_zoneFindChip, (task) =>
		{
			m_zoneFindChip.Hide();
			// A replay only hides the chip; the clock part is given once.
			if (task.complete) { m_layerChip.Hide(); return; }
			// This is a fixed delay of 2.0 rather than ZoomDisablingTime, and it is scheduled
			// before the part is handed over.
			DisableAt(2.0f);
			GameState.SetIfNot("27_zoom_box_chip_find");
			IngamePanel.instance.GetClockPart(m_layerChip, ClockPart.Type.Chip, ()=> {});
		}, Cursor.Type.HandAnimated);
	}
}
