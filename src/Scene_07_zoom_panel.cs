/*
 * Runs a switch panel zoom through a chain of steps: find the chess piece, insert the missing
 * panel, close it and flip the tumbler. Each task callback reveals the zone or layers the next
 * step needs. A composite of the close and tumbler triggers closes the zoom. Extra tumbler click
 * handling shows a tip naming the first missing prerequisite.
 */
using UnityEngine;

public class Scene_07_zoom_panel : ZoomSceneTall {

	[SerializeField] private Sprite m_layerClosedPanel;
	[SerializeField] private Sprite m_layerOpenedPanel;
	[SerializeField] private Sprite m_layerWires;
	[SerializeField] private Sprite m_layerPanelWires1;
	[SerializeField] private Sprite m_layerPanelWires2;
	[SerializeField] private Sprite m_layerChess;
	[SerializeField] private Sprite m_layerChessShadow;
	[SerializeField] private Sprite m_layerTumblerOff;
	[SerializeField] private Sprite m_layerTumblerOn;

	[SerializeField] private ActiveZone m_zoneApplyPanel;
	[SerializeField] private ActiveZone m_zoneClosePanel;
	[SerializeField] private ActiveZone m_zoneFindChess;
	[SerializeField] private ActiveZone m_zoneTumbler;

	public override void Start() {
		base.Start();

		// Start hides the layers and zones that later task callbacks reveal.
		m_layerClosedPanel.Hide();
		m_layerOpenedPanel.Hide();
		m_layerPanelWires1.Hide();
		m_layerPanelWires2.Hide();
		m_layerTumblerOn.Hide();
		m_zoneApplyPanel.Hide();
		m_zoneClosePanel.Hide();

		ShowTipOnClick(m_zoneApplyPanel, new string[] { "07_zoom_panel_missing_panel_click", "07_zoom_panel_missing_panel_click1" });

		// Finding the chess piece hides its shadow and reveals the zone where the panel is
		// inserted.
		AddFindToolTask("06_chess#2", m_layerChess.gameObject, m_zoneFindChess, (task) => {
			m_layerChessShadow.Hide();

			m_zoneApplyPanel.Show();
		});
		
		AddApplyToolTask("07_panel", m_zoneApplyPanel, (task) => {
			m_zoneApplyPanel.Hide();
			GameState.Set("07_zoom_panel_inserted");
			m_layerOpenedPanel.Show();
			m_layerPanelWires1.Show();
			m_layerPanelWires2.Show();
			m_zoneClosePanel.Show();
			// The sound plays only while the task is not yet complete, so running this callback
			// for an already complete task only restores the layers.
			if(!task.complete)
				PlaySound(m_sounds["apply_panel"]);

		}, false);
		
		TriggerTask tt1 = AddTriggerTask(m_zoneClosePanel, (task) => {
			m_zoneClosePanel.Hide();
			GameState.Set("07_zoom_panel_closed");
			 m_layerOpenedPanel.Hide();
			 m_layerWires.Hide();
			 m_layerPanelWires1.Hide();
			 m_layerPanelWires2.Hide();
			 m_layerClosedPanel.Show();
			// Same guard as the insert sound: no close sound for an already complete task.
			if(!task.complete)
				PlaySound(m_sounds["close_panel"]);
			
		}, Cursor.Type.HandAnimated);
		
		TriggerTask tt2 = AddTriggerTask(m_zoneTumbler, (task) => {
			GameState.Set("07_tv_turned_on");
			m_layerTumblerOff.Hide();
			m_layerTumblerOn.Show();
		}, Cursor.Type.HandAnimated);

		// Shows a tip if the panel is not closed yet, or else if the wire scene has not set
		// "07_zoom_wire_socket_ready"; with both flags set, no tip appears.
		m_zoneTumbler.onMouseClick += (a) => {
			if (!GameState.Has("07_zoom_panel_closed"))
				ShowTip("07_zoom_panel_commutator_click_without_panel", true);
			else if (!GameState.Has("07_zoom_wire_socket_ready"))
				ShowTip("07_zoom_panel_commutator_click_not_pluged_in", true);
		};

		// Only the close and tumbler triggers make up the composite, so the zoom closes after both
		// have fired.
		CompositeTask ct = MakeCompositeTask("comp_task", tt1, tt2);
		ct.onComplete += (a) => {
			DisableAt(ZoomDisablingTime);
		};
		
	}
}
