/*
 * Buoy repair zoom that chains tools in a fixed order by revealing each zone only after the
 * previous step. Applying "24_ring" reveals the welding zone, and "24_welding_apparatus" then
 * reveals the rope and oxygen zones. Once both "25_rope" and "24_balloon" are applied, a composite
 * task exposes the buoy, and finding it as "25_buoy_2" closes the zoom. The electrode can be found
 * independently. While the ring and welding animations play, SetCanClose blocks closing.
 */
using UnityEngine;

public class Scene_25_zoom_buoy : ZoomSceneWide
{
	[SerializeField]
	CompositionSequence m_animRingInsert;
	[SerializeField]
	CompositionSequence m_animWeldingApparatus;
	
	[SerializeField]
	CompositionSequence m_animBalloon;
	[SerializeField]
	CompositionSequence m_animBubblesIdle;

	[SerializeField]
	Sprite m_layerRope;
	[SerializeField]
	Sprite m_layerElectrode;
	
	[SerializeField]
	GameElement m_layerBuoy;
	
	[SerializeField]
	ActiveZone m_zoneApplyOxygen;
	[SerializeField]
	ActiveZone m_zoneApplyRing;
	[SerializeField]
	ActiveZone m_zoneApplyRope;
	[SerializeField]
	ActiveZone m_zoneApplyWelding;
	[SerializeField]
	ActiveZone m_zoneFindElectrode;
	[SerializeField]
	ActiveZone m_zoneFindBouy;
	[SerializeField]
	ActiveZone m_zoneTipBouy;
	[SerializeField]
	ActiveZone m_zoneTipValve;
    
	public override void Awake()
	{
        
		base.Awake ();
        
        // All four animations start stopped and hidden; the task callbacks later show them either
        // playing or rewound.
        this.m_animRingInsert.StopAndHide();
        this.m_animWeldingApparatus.StopAndHide();
        this.m_animBalloon.StopAndHide();
        this.m_animBubblesIdle.StopAndHide();


		m_layerRope.Hide();
		
		// Of the apply zones, only the ring zone starts visible, so the chain always begins with
		// the ring.
		m_zoneApplyOxygen.Hide();
		m_zoneApplyRope.Hide();
		m_zoneApplyWelding.Hide();
		
		m_zoneFindBouy.Hide();
		
		ShowTipOnClick(m_zoneTipBouy, new string[] {
			"25_zoom_bouy_click"
		});
		
		ShowTipOnClick(m_zoneApplyRing, new string[] {
			"25_zoom_bouy_crack_click"
		});
		
		ShowTipOnClick(m_zoneApplyWelding, new string[] {
			"25_zoom_bouy_ring_click"
		});
		
		ShowTipOnClick(m_zoneApplyOxygen, new string[] {
			"25_zoom_bouy_valve_click"
		});
		
		ShowTipOnClick(m_zoneApplyRope, new string[] {
			"25_zoom_bouy_ring_after_apparatus"
		});
		
		ShowTipOnClick(m_zoneTipValve, new string[] {
			"25_zoom_bouy_valve_click"
		});		
	}
	
	public override void Start ()
	{
		base.Start ();
		
		PlaySound(m_sounds["internoce"], true);
		
		// fake responder
		m_zoneTipValve.onMouseClick += delegate(MouseResponder a) {
			// Clicking the valve with the balloon active gives a dedicated hint. The welding
			// callback hides this zone, so the hint is only reachable before welding.
			if((GenericPanel<InventoryPanel>.instance.activeTool != null)
			   && (GenericPanel<InventoryPanel>.instance.activeTool.name == "24_balloon")) {
				ShowTip ("25_zoom_bouy_crack_click_balloon", true);
			}
		};

		// electrode
		AddFindToolTask("24_electrode", m_layerElectrode.gameObject, m_zoneFindElectrode);
		
		// ring
		AddApplyToolTask("24_ring", m_zoneApplyRing, delegate(Task task) {
			
			m_zoneApplyRing.Hide();
			
			// Closing is blocked while the insert animation plays and re-enabled by its onFinish.
			// The restore branch re-enables closing directly.
			if (!task.complete) {
				
				SetCanClose(false);
				
				m_animRingInsert.onFinish += delegate(CompositionSequence finish) {
					SetCanClose(true);
				};

				m_animRingInsert.Rewind(false);
				m_animRingInsert.ShowAndPlay();
			
			} else {

				SetCanClose(true);

				m_animRingInsert.Show();
				m_animRingInsert.Rewind(true);

			}
			
			m_zoneApplyWelding.Show();
			
		}, false);
		
		// welding apparatus
		AddApplyToolTask("24_welding_apparatus", m_zoneApplyWelding, delegate(Task task) {
			
			m_zoneApplyWelding.Hide();
			m_zoneTipValve.Hide();
			m_zoneApplyRope.Show();
			m_zoneApplyOxygen.Show();
			
			if (!task.complete) {

				SetCanClose(false);

				PlayAnimWithSound(m_animWeldingApparatus, m_sounds["welding_apparatus"], false).onFinish += delegate(CompositionSequence finish) {
					SetCanClose(true);
				};
				
			} else {

				m_animWeldingApparatus.Show();
				m_animWeldingApparatus.Rewind(true);

				SetCanClose(true);
			}
			
		}, false);
		
		// rope
		ApplyToolTask applyRopeTask = AddApplyToolTask("25_rope", m_zoneApplyRope, delegate(Task task) {
			
			m_zoneApplyRope.Hide();
			
			GameState.SetIfNot("25_zoom_buoy_apply_rope");
			
			m_layerRope.Show();
			
			if (!task.complete) {
				PlaySound(m_sounds["apply_rope"], false);
			}
		}, false);
		
		// oxygen
		ApplyToolTask applyOxygenTask = AddApplyToolTask("24_balloon", m_zoneApplyOxygen, delegate(Task task) {
			
			m_zoneApplyOxygen.Hide();
			
			if (!task.complete) {

				// When the balloon animation ends, looping bubbles replace it and the balloon is
				// hidden. The composite handler relies on that hidden state through visible.
				PlayAnimWithSound(m_animBalloon, m_sounds["apply_oxygen"], false).onFinish += delegate(CompositionSequence finish) {

					m_animBubblesIdle.ShowAndPlay();
					m_animBalloon.Hide();
				};

			} else {
				m_animBubblesIdle.ShowAndPlay();
			}
			
		}, false);
		
		MakeCompositeTask("comp_task", new Task[] {
			applyRopeTask,
			applyOxygenTask
		}).onComplete += delegate(Task a) {
			
			// If the balloon is still visible, the reveal waits m_animBalloon.duration seconds and
			// also shows the ready tip. Otherwise the buoy becomes findable at once, with no tip.
			if (m_animBalloon.visible) {
				AddTimer(m_animBalloon.duration, delegate(Timer timer) {
					
					ShowTip("25_zoom_bouy_ready", true);
					
					m_zoneTipBouy.Hide();
					m_zoneFindBouy.Show();
					
				});
			} else  {
				
				m_zoneTipBouy.Hide();
				m_zoneFindBouy.Show();
			}
		};
		
		// the bouy

		AddFindToolTask("25_buoy_2", m_layerBuoy.gameObject, m_zoneFindBouy, delegate(Task task) {
			
			DisableAt(ZoomDisablingTime);
			
		});
		
	}

	public override void OnWrongTool(ApplyToolTask task)
	{
		// Using the welding apparatus on the ring zone gets its own hint; every other wrong tool
		// falls back to the base handling.
		string tool = GenericPanel<InventoryPanel>.instance.activeTool.name;
		
		if (task.trigger == m_zoneApplyRing && tool == "24_welding_apparatus") {
			
			ShowTip("25_zoom_bouy_crack_click_apparatus", true);
		} else {
			base.OnWrongTool (task);
		}
	}
}
