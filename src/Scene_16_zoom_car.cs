/*
 * Runs a two-step zoom scene. Finding the tape sets a flag, hides the tape mask and reveals the
 * car-part zone. Applying the car part then sets a second flag, plays a sound, shows the part and
 * its shadow, and schedules the zoom to close.
 */
using UnityEngine;

public class Scene_16_zoom_car : ZoomSceneWide
{
	[SerializeField] private ActiveZone m_zoneApplyCarPart;
	[SerializeField] private ActiveZone m_zoneFindTape;

	[SerializeField] private Sprite m_layerTape;
	[SerializeField] private Sprite m_layerTapeMask;
	[SerializeField] private Sprite m_layerCarPart;
	[SerializeField] private Sprite m_layerCarPartShadow;

	public override void Awake()
	{
		base.Awake();
		// The apply zone stays hidden until the tape is found, because only the tape task's
		// callback shows it.
		m_zoneApplyCarPart.Hide();
		m_layerCarPart.Hide();
		m_layerCarPartShadow.Hide();

		ShowTipOnClick(m_zoneApplyCarPart, new string[] { "16_tiny_stairs_whitout_handle" });
	}

	public override void Start()
	{
		base.Start();

		AddFindToolTask("07_insulating_tape", m_layerTape.gameObject, m_zoneFindTape, (task) => 
		{
			GameState.Set("16_zoom_car_tape_found");
			m_zoneApplyCarPart.Show();
			m_layerTapeMask.Hide();
		});

		AddApplyToolTask("16_car_part", m_zoneApplyCarPart, (task) =>
		{
			GameState.Set("16_zoom_car_part_applied");
			PlaySound(m_sounds["16_zoom_car_part"]);
			m_layerCarPart.Show();
			m_layerCarPartShadow.Show();
			DisableAt(ZoomDisablingTime);
		}, false);
	}
}
