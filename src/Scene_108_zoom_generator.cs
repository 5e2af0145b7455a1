/*
 * Runs the generator close-up. The funnel must go in before the gasoline zone appears, and the
 * applied starter exposes a clickable handle. Gasoline and starter can be applied in either order,
 * and whichever callback runs second sets "108_need_start_generator". Pulling the handle switches
 * to the running generator only when both tasks are complete. Beholder 203, registered for the
 * street level, decides whether the zoom then closes itself.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Actions;

public class Scene_108_zoom_generator : ZoomSceneWide {
	
	#region Variabls
	
	[SerializeField]
	private CompositionSequence m_animJerrycan;
	[SerializeField]
	private ActiveZone m_zoneApplyFunnel;
	[SerializeField]
	private ActiveZone m_zoneApplyGasoline;
	[SerializeField]
	private ActiveZone m_zoneApplyStarter;
	[SerializeField]
	private ActiveZone m_zoneClickStarter;
	[SerializeField]
	private ActiveZone m_zoneGeneratorTip;
	[SerializeField]
	private ActiveZone m_zoneComeBeh;
	[SerializeField]
	private ActiveZone m_zoneTakeBeh;
	[SerializeField]
	private Sprite m_layerHideBeh;
	[SerializeField]
	private Sprite m_layerComeBeh;
	[SerializeField]
	private Sprite m_layerIdleBeh;
	[SerializeField]
	private Sprite m_layerFunnel;
	[SerializeField]
	private Sprite m_layerStart;
	[SerializeField]
	private Sprite m_layerTop;
	
	[SerializeField]
	private Vector3 m_startPosStarter = Vector3.zero;
	[SerializeField]
	private Vector3 m_endPosStarter = Vector3.zero;
	
	#endregion
	
	#region Metods
	
	public override void Awake()
	{
		base.Awake();
		// The hint for "108_need_start_generator" points at the click-starter zone, which is the
		// control that later removes that state.
		GlobalHint.RegisterMiniQuestInfo(name, m_zoneClickStarter.name,"108_need_start_generator");
	}
	
	public override void Start()
	{
		base.Start();
		// Reopening the zoom after a successful start resumes the generator sound that the click
		// handler began.
		if (GameState.Has("108_generator_starting")) {
			PlaySound(m_sounds["generator_c"], true);
		}
		Beholder.AddBeholderEye ("108_barrack_street", 203, m_zoneComeBeh, m_layerHideBeh, m_layerComeBeh, m_zoneTakeBeh, m_layerIdleBeh);
		
		m_zoneApplyGasoline.Hide ();
		m_zoneClickStarter.Hide ();
		m_layerFunnel.Hide();
		m_layerStart.Hide();
		m_animJerrycan.StopAndHide ();
		
		ShowTipOnClick (m_zoneGeneratorTip, "108_zoom_generator_click");
		m_zoneClickStarter.cursor = Cursor.Type.HandAnimated;
		
		ShowTipOnClick (m_zoneApplyFunnel, "108_zoom_generator_without_funel_click");
		// In both branches the funnel layer replaces the top layer and the gasoline zone opens;
		// only the branch where task.complete is false shows the tip.
		AddApplyToolTask("108_funnel", m_zoneApplyFunnel, task => {
			m_zoneApplyFunnel.Hide();
			if(!task.complete){
				ShowTip("108_zoom_generator_after_apply_funnel", true);
				m_layerTop.Hide();
				m_layerFunnel.Show();
				m_zoneApplyGasoline.Show();
			}
			else
			{
				m_layerTop.Hide();
				m_layerFunnel.Show();
				m_zoneApplyGasoline.Show();
			}
		});

		// Declared before the gasoline task so that its callback can capture it; it stays null
		// until the starter task is added below, hence the null check there.
		ApplyToolTask task2 = null;
		ShowTipOnClick(m_zoneApplyGasoline, "108_zoom_generator_without_funel_click");
		ApplyToolTask task1 = AddApplyToolTask("108_gasoline", m_zoneApplyGasoline, (task) => { 
			m_zoneApplyGasoline.Hide();
			if(!task.complete) 
			{
				if(task2 != null) 
				{
					if(task2.complete) GameState.Set("108_need_start_generator");
				}
				PlaySound(m_sounds["apply_gasoline"], false);
				m_animJerrycan.ShowAndPlay ();
				// Subscribed only when the jerrycan animation is started here, so the top layer
				// returns over the funnel once pouring ends.
				m_animJerrycan.onFinish += (finish) =>
				{
					ShowTip("108_zoom_generator_after_apply_jerrycan", true);
					m_layerFunnel.Hide();
					m_layerTop.Show();
				};
			}
			else
			{
				m_layerFunnel.Hide();
				m_layerTop.Show();
			}
		});

		ShowTipOnClick (m_zoneApplyStarter, "108_zoom_generator_apply_starter");
		task2 = AddApplyToolTask("108_start", m_zoneApplyStarter, (task) => 
		{ 
			m_zoneApplyStarter.Hide();
			if(!task.complete) 
			{
				PlaySound(m_sounds["apply_starter"], false);
				if(task1.complete) GameState.Set("108_need_start_generator");
				m_layerStart.Show();
				m_zoneClickStarter.Show();
			}
			else
			{
				m_layerStart.Show();
				m_zoneClickStarter.Show();
			}
		});

		m_zoneClickStarter.onMouseClick += (MouseResponder click) => {
			m_zoneClickStarter.Hide();
			PlaySound(m_sounds["click_starter"], false);
			// Moves the starter layer to the end position and back, 0.3 s each, and decides the
			// outcome only after both moves.
			m_layerStart.RunAction(Sequence.Create(
				LocalMoveTo.Create(0.3f,m_endPosStarter),
				LocalMoveTo.Create(0.3f,m_startPosStarter),
				CallFunc.Create(delegate(){
				// If either task is still incomplete, the handle zone is shown again so the player
				// can pull once more.
				if(task1.complete && task2.complete)
				{
					GameState.Remove("108_need_start_generator");
					GameState.Set("109_need_turn_on_stove");
					GameState.SetIfNot("108_generator_starting");
					PlaySound(m_sounds["generator_c"],true);
					// The zoom closes itself only when Beholder 203 has already been found.
					if (Beholder.IsFindBeholder (203))
						DisableAt (ZoomDisablingTime);
				}
				else m_zoneClickStarter.Show();
			})
			));
		};
	}
	
	public override void OnWrongTool(ApplyToolTask task)
	{
		// Only the funnel zone gets custom wrong-tool tips: holding the gasoline tool there shows
		// its own tip, and any other tool shows the no-funnel tip; other zones use the base
		// handling.
		if(task.trigger == m_zoneApplyFunnel)
		{
			if(task.trigger == m_zoneApplyFunnel && GenericPanel<InventoryPanel>.instance.activeTool != null && GenericPanel<InventoryPanel>.instance.activeTool.name == "108_gasoline")
			{
				ShowTip ("108_zoom_generator_click_tank_with_jerrycan", true);
				return;
			}
			else ShowTip ("108_zoom_generator_without_funel_click", true); 
		}
		else base.OnWrongTool (task);
	}
	
	#endregion
}
