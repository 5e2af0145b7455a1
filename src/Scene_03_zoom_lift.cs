/*
 * Lift zoom. Applying the oxygen caddy inserts a cylinder and opens the doors, then reveals three
 * pocket zooms and plays the cylinder removal. A push button shows a pressed sprite while the
 * mouse is held. validateLayers runs in Start and after every zoom close, and re-hides pockets 1
 * and 4 once the card has been found or the door has been opened. Applying the oxygen pillow by
 * mistake gets its own random tip.
 */
using UnityEngine;

public class Scene_03_zoom_lift : QuestScene
{
	[SerializeField] private ActiveZone				m_zoneApplyOxygenCaddy;
	[SerializeField] private ActiveZone				m_zoneZoomPocket1;
	[SerializeField] private ActiveZone				m_zoneZoomPocket2;
	[SerializeField] private ActiveZone				m_zoneZoomPocket4;
	[SerializeField] private ActiveZone				m_portalBack;
	[SerializeField] private ActiveZone				m_zoneClickBalloon;
	[SerializeField] private ActiveZone				m_zonePushButton;
	[SerializeField] private CompositionSequence	m_insertCylinder;
	[SerializeField] private CompositionSequence	m_removeCylinder;
	[SerializeField] private CompositionSequence	m_doorsOpen;
	[SerializeField] private Sprite					m_layerButtonPushed;

	public override void Awake()
	{
		base.Awake();

		// The back portal created below reads this same field, so both point to the corridor.
		m_returnLocationID	= "03_corridor";

		m_insertCylinder.Stop();	
		m_removeCylinder.StopAndHide();
		m_doorsOpen.StopAndHide();
		m_layerButtonPushed.Hide();
		
		// All three pockets stay hidden until the caddy task runs. Both of its branches show them.
		m_zoneZoomPocket1.Hide();
		m_zoneZoomPocket2.Hide();
		m_zoneZoomPocket4.Hide();

		m_zoneClickBalloon.Hide();

		CreateZoomLink(m_zoneZoomPocket1, "03_zoom_pocket_1");
		CreateZoomLink(m_zoneZoomPocket2, "03_zoom_pocket_2");
		CreateZoomLink(m_zoneZoomPocket4, "03_zoom_pocket_4");
		CreateLevelLink(m_portalBack, m_returnLocationID, Cursor.Type.MoveDown);
		ShowTipOnClick(m_zoneApplyOxygenCaddy, "03_zoom_lift_closed_door", "03_zoom_lift_closed_door1", "03_zoom_lift_closed_door2");
	}

	public override void Start()
	{
		base.Start();

		// The pressed sprite is visible only between mouse down and mouse up. The button sound
		// plays on release.
		m_zonePushButton.onMouseDown += delegate(MouseResponder a) {
			m_layerButtonPushed.Show();
		};
		m_zonePushButton.onMouseUp += delegate(MouseResponder a) {
			m_layerButtonPushed.Hide();
			PlaySound(m_sounds["lift_button"]);
		};

		AddApplyToolTask("04_oxygen_caddy", m_zoneApplyOxygenCaddy,
		delegate(Task task)
		{
			m_zoneApplyOxygenCaddy.Hide();		
			if (!task.complete)
			{
				PlaySound(m_sounds["apply_ballon"]);		
				m_insertCylinder.ShowAndPlay();
				// The chained onFinish callbacks fix the order: insert cylinder, then open the
				// doors, then reveal the pockets and start the cylinder removal. The input blocker
				// covers only the door opening.
				m_insertCylinder.onFinish += delegate(CompositionSequence a) {
					m_insertCylinder.Hide();
					m_inputBlocker.Show();
					m_doorsOpen.ShowAndPlay();
					m_doorsOpen.onFinish = delegate(CompositionSequence b) {
						m_zoneZoomPocket1.Show();
						m_zoneZoomPocket2.Show();
						m_zoneZoomPocket4.Show();
						m_inputBlocker.Hide();
						m_doorsOpen.Hide();
						m_removeCylinder.ShowAndPlay();	
						ShowTip("03_zoom_lift_apply_oxygen_caddy");					
					};
				};
			}
			else
			{		
				// The completed state is restored without animation. The cylinder is left on the
				// removal sequence, rewound with true.
				m_zoneZoomPocket1.Show();
				m_zoneZoomPocket2.Show();
				m_zoneZoomPocket4.Show();
				m_insertCylinder.Hide();
				m_removeCylinder.Show();					
				m_removeCylinder.Rewind(true);
				
			}
		}, false);	
		validateLayers();
	}

	public override void OnZoomClose(ZoomScene zoom) {
		base.OnZoomClose(zoom);
		// Re-checked after every zoom, because finding the card in pocket 2 sets one of the flags
		// tested here.
		validateLayers();
	}

	public override void OnWrongTool(ApplyToolTask task)
	{
		base.OnWrongTool(task);
		// Only the empty oxygen pillow gets an extra tip. Randomizer.Bool picks one of two lines.
		if (InventoryPanel.instance.activeTool.name == "03_oxygen_pillow")
		{
			ShowTip( Randomizer.Bool() ? "03_zoom_lift_closed_door_by_empty_pillow" : "03_zoom_lift_closed_door_by_empty_pillow1");
		}
	}
    
	private void validateLayers()
	{			    		
		if( GameState.Has("04_zoom_dor_open") || GameState.Has("03_zoompocket_2_find_card"))
		{
	 		m_zoneZoomPocket1.Hide();
	    	m_zoneZoomPocket4.Hide();	    	
		}
	}
}
