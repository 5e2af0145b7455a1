/*
 * Zoom view with a two-step chain. Applying "24_electrode", found in Scene_25_zoom_buoy, reveals
 * the apparatus. The apparatus can then be found as "24_welding_apparatus" and later applied in
 * the buoy zoom. Both steps write a GameState flag, and the second step closes the zoom.
 */
using UnityEngine;

public class Scene_24_zoom_welding_apparatus : ZoomSceneWide
{
	[SerializeField]
	ActiveZone m_zoneApplyElectrode;
	[SerializeField]
	ActiveZone m_zoneFindApparatus;
	[SerializeField]
	GameContainer m_WeldingApparatus;
	[SerializeField]
	Sprite m_layerElectrode;
	
	public override void Awake()
	{
		base.Awake ();
		
		// The find zone stays hidden until the electrode callback shows it, so the apparatus
		// cannot be taken before the electrode is applied.
		m_zoneFindApparatus.Hide();
		m_layerElectrode.Hide();
		
		ShowTipOnClick(m_zoneApplyElectrode, new string[] {
			"24_zoom_apparatus_click"
		});
	}

	public override void Start()
	{
		base.Start ();
		
		PlaySound(m_sounds["internoce"], true);
		
		
		// electrode and welding apparatus
		// set electrode
		AddApplyToolTask("24_electrode", m_zoneApplyElectrode, delegate(Task task) {


			m_zoneApplyElectrode.Hide();
			GameState.Set("24_zoom_welding_apparatus_electrode_applied");
			
			m_layerElectrode.Show();
			
			m_zoneFindApparatus.Show();

			if (!task.complete) {
				PlaySound(m_sounds["apply"], false);
			}
			
		}, false);

		// find WeldingApparatus
		AddFindToolTask("24_welding_apparatus", m_WeldingApparatus.gameObject, m_zoneFindApparatus, delegate(Task task) {
			
			GameState.Set("24_zoom_welding_apparatus_found");
			DisableAt(ZoomDisablingTime);
			
		});
	}
}
