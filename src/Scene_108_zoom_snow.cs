/*
 * Snow close-up: finding the stove handle removes its mask and opens the kettle zone. Applying the
 * kettle plays the filling animation, after which the filled kettle flies to the inventory and the
 * zoom closes.
 */
using UnityEngine;
using Actions;

public class Scene_108_zoom_snow : ZoomSceneWide {
	
	#region Variabls
	
	[SerializeField]
	private CompositionSequence m_animKettle = null;
	
	[SerializeField]
	private Sprite m_layerHandle = null;
	[SerializeField]
	private Sprite m_layerHandleMask = null;
	[SerializeField]
	private CompositionElement m_layerKettleOfSnow = null;
	
	[SerializeField]
	private ActiveZone m_zoneFindHandle = null;
	[SerializeField]
	private ActiveZone m_zoneApplyKettle = null;
	
	#endregion

	#region Metods

	public override void Awake(){
		base.Awake ();
	}
	
	public override void Start() {
		base.Start();
		
		m_animKettle.StopAndHide ();
		
		m_layerHandle.Show();
		m_layerHandleMask.Show();
		m_zoneApplyKettle.Hide();
		
		AddFindToolTask("109_stove_handle", m_layerHandle.gameObject, m_zoneFindHandle, task => {
			m_layerHandleMask.Hide();
			m_zoneApplyKettle.Show();
		});
		
		ShowTipOnClick(m_zoneApplyKettle, "108_zoom_snow_click");
		AddApplyToolTask("108_Kettle", m_zoneApplyKettle, task => {
			m_zoneApplyKettle.Hide();
			if(!task.complete)
			{
				PlaySound (m_sounds["apply_kettle"], false);
				m_animKettle.ShowAndPlay();
				m_animKettle.onFinish += (CompositionSequence finish) => {
					// The Tools.Have check keeps the kettle of snow from being added twice, and
					// DisableAt is reached only through the fly-to-panel callback, so the zoom
					// stays open if the tool is already held.
					if(!Tools.Have("108_kettle_of_snow"))
						ToolFoundScreen.FlyToPanel(m_layerKettleOfSnow, onFinish => {
							Tools.Add ("108_kettle_of_snow");
							InventoryPanel.Reload();
							DisableAt (ZoomDisablingTime);
						});
				};
			}
			else
			{
				// The else branch skips the filling animation, rewinds it and hands over the tool
				// at once.
				m_animKettle.Rewind();
				m_animKettle.Rewind(true);
				if(!Tools.Have("108_kettle_of_snow"))
					ToolFoundScreen.FlyToPanel(m_layerKettleOfSnow, onFinish => {
						Tools.Add ("108_kettle_of_snow");
						InventoryPanel.Reload();
						DisableAt (ZoomDisablingTime);
					});
			}
		});
	}
	
	#endregion
}
