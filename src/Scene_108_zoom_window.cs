/*
 * Window close-up: the stone breaks the glass and opens the rag zone, which yields the glass
 * knife, and the key zone. The rag and key tasks are joined into one composite whose onComplete
 * handler closes the zoom.
 */
using UnityEngine;

public class Scene_108_zoom_window : ZoomSceneWide {
	
	#region Variabls
	
	[SerializeField]
	private Sprite m_glass;
	[SerializeField]
	private Sprite m_glassBrokenPieces;
	[SerializeField]
	private Sprite m_glassBroken;
	[SerializeField]
	private Sprite m_layerKnife;
	[SerializeField]
	private Sprite m_layerKey;
	[SerializeField]
	private ActiveZone m_zoneApplyRag;
	[SerializeField]
	private ActiveZone m_zoneApplyStone;
	[SerializeField]
	private ActiveZone m_zoneFindKey;
	
	#endregion

	#region Metods
	
	public override void Start() {
		base.Start();
		
		m_glass.Show ();
		m_glassBroken.Hide ();
		m_glassBrokenPieces.Hide ();
		m_layerKnife.Hide ();
		m_layerKey.Show ();

		m_zoneApplyRag.Hide ();
		m_zoneFindKey.Hide ();

		ShowTipOnClick (m_zoneApplyStone, "108_zoom_window_click");
		AddApplyToolTask ("106_stone", m_zoneApplyStone, task => {
			m_zoneApplyStone.Hide ();
			// Broken-glass layers show in both branches, so the broken state also holds on reopen;
			// the knife only while it is not held.
			m_glass.Hide ();
			m_glassBroken.Show ();
			m_glassBrokenPieces.Show ();
			if (!Tools.Have("108_glass_knife"))
				m_layerKnife.Show ();
			// Both branches open the rag and key zones; only the branch where task.complete is
			// false plays the stone sound.
			if (!task.complete)
			{
				PlaySound (m_sounds ["apply_stone"], false);
				m_zoneApplyRag.Show ();
				m_zoneFindKey.Show ();
			}
			else
			{
				m_zoneApplyRag.Show ();
				m_zoneFindKey.Show ();
			}
		});
		
		ShowTipOnClick (m_zoneApplyRag, "108_zoom_window_glass_click");
		MakeCompositeTask ("composit", 
		                      AddApplyToolTask ("104_rag", m_zoneApplyRag, onTaskCompete => {
			m_zoneApplyRag.Hide ();

			if(!onTaskCompete.complete)
			{
				// The Tools.Have guard keeps the knife from being added twice, and the knife layer
				// flies to the inventory before the tool is registered.
				if(!Tools.Have("108_glass_knife"))
					ToolFoundScreen.FlyToPanel(m_layerKnife, onFinish => {
						Tools.Add ("108_glass_knife");
						InventoryPanel.Reload ();
					});
			}
			else
			{
				if(!Tools.Have("108_glass_knife"))
					ToolFoundScreen.FlyToPanel(m_layerKnife, onFinish => {
						Tools.Add ("108_glass_knife");
						InventoryPanel.Reload ();
					});
			}
			}),
		                      AddFindToolTask("108_key", m_layerKey.gameObject, m_zoneFindKey, task => {
			// The cabin-door objective is set only on the call where task.complete is false.
			if(!task.complete)
				GameState.Set("111_need_open_cabin_door");
		})
		).onComplete += (onComplite) => {
			// The composite's completion handler closes the zoom.
			DisableAt (ZoomDisablingTime);
		};
	}
	
	#endregion
}
