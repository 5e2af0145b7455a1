/*
 * Radio close-up: its screen depends on whether the generator runs and the wire is complete, and
 * only with both does the working screen appear and mark the number as seen. The starter tool used
 * at the generator is also found here.
 */
using UnityEngine;

public class Scene_109_zoom_radio : ZoomSceneWide {
	
	#region Variabls
	
	[SerializeField]
	private Sprite m_layerStarter;
	[SerializeField]
	private Sprite m_layerScreenNotWork;
	[SerializeField]
	private Sprite m_layerScreenWork;
	
	[SerializeField]
	private ActiveZone m_zoneFoundStarter;
	[SerializeField]
	private ActiveZone m_zoneScreenTip;

	
	#endregion
	
	#region Metods

	public override void Awake() {
		base.Awake();
		GlobalHint.RegisterMiniQuestInfo(name, m_layerScreenWork.name,"109_need_see_code");
	}
	
	public override void Start() {
		base.Start();
		
		m_zoneScreenTip.Show ();
		// A completed wire replaces the see-code objective with the input-code objective, unless
		// the panel is already open.
		if(GameState.Has ("110_wire_complite"))
		{
			ShowTipOnClick(m_zoneScreenTip ,"109_zoom_radio_click_work");
			GameState.Remove("109_need_see_code");
			if(!GameState.Has("111_panel_open"))
				GameState.Set("111_need_input_code");
		}
		else if(GameState.Has ("108_generator_starting") && !GameState.Has ("110_wire_complite"))
		{
			ShowTipOnClick(m_zoneScreenTip ,"109_zoom_radio_click_with_power_1", "109_zoom_radio_click_with_power_2");
		}
		else if(!GameState.Has ("108_generator_starting") && !GameState.Has ("110_wire_complite"))
		{
			ShowTipOnClick(m_zoneScreenTip ,"109_zoom_radio_click_without_power");
		}
		else m_zoneScreenTip.Hide();
		
		// In every other combination the tip zone is hidden again, overriding the Show above.
		if(GameState.Has ("110_wire_complite") && GameState.Has ("108_generator_starting")) 
		{
			m_layerScreenWork.Show();
			m_layerScreenNotWork.Hide();
			GameState.SetIfNot("109_number_seeing");
		}
		else
		{
			m_zoneScreenTip.Hide();
			m_layerScreenWork.Hide();
			m_layerScreenNotWork.Show();
		}
		
		AddFindToolTask ("108_start",m_layerStarter.gameObject ,m_zoneFoundStarter);
	}
	#endregion
}
