/*
 * Balloon zoom where the oxygen pillow and the valve are both applied to the same zone. A
 * composite task groups the two apply tasks. Its onComplete shows a tip, hides the apply zone and
 * reveals the caddy find zone. Clicking with no tool shows a tip based on what has been applied so
 * far. OnWrongTool handles both tools on that zone itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scene_04_zoom_ballon : ZoomSceneWide
{
	[SerializeField] private Sprite				m_layerCaddy;
	[SerializeField] private Sprite				m_layerValve;
	[SerializeField] private Sprite				m_layerPillowEmpty;
	[SerializeField] private ActiveZone			m_zoneApplyPillow;	
	[SerializeField] private ActiveZone			m_zoneFindCaddy;	
	[SerializeField] private ActiveZone			m_zoneApplyValve;	

	public override void Awake()
	{
		base.Awake();
		m_layerPillowEmpty.Hide();
		m_layerValve.Hide();		
		m_zoneApplyValve.Hide();
		m_zoneFindCaddy.Hide();
	}
    	
	public override void Start()
	{		
		base.Start();

		m_zoneApplyPillow.onMouseClick += delegate(MouseResponder cick)
		{
			List <string> tips	= new List <string>(); 
			tips.Add("04_zoom_ballon_without_pillow");
			tips.Add("04_zoom_ballon_without_pillow1");
			tips.Add("04_zoom_ballon_without_valve");

			if (InventoryPanel.instance.activeTool == null)
			{
				// With neither flag set, a no-pillow line is shown. With 04_apply_oxygen, the
				// valve line is shown. With 04_apply_valve, a no-pillow line is shown. If both
				// flags exist, both later blocks run.
				if(!GameState.Has("04_apply_oxygen") && !GameState.Has("04_apply_valve"))
				{
					// Both bounds are inclusive, so this picks one of the two no-pillow lines.
					int type = Randomizer.Int(0, 1);
					ShowTip(tips[type]);
				}
				if(GameState.Has("04_apply_oxygen"))
				{
					ShowTip("04_zoom_ballon_without_valve");
				}
				if(GameState.Has("04_apply_valve"))
				{
					int type = Randomizer.Int(0, 1);
					ShowTip(tips[type]);
				}
			}
		};
		
		MakeCompositeTask("comp_task", 
		AddApplyToolTask("03_oxygen_pillow", m_zoneApplyPillow,
		delegate(Task task){
			m_layerPillowEmpty.Show();

			if (!task.complete)
			{
				// Set only on a first-time application. The entrance scene reads it to show the
				// cushion layer.
				GameState.Set("04_apply_oxygen");	
				PlaySound(m_sounds["apply_caddy"]);					
			}		
		}, false),		
		AddApplyToolTask("03_valve", m_zoneApplyPillow, 
		delegate(Task task){    
    		m_zoneApplyValve.Hide();
			m_layerValve.Show();		
			// Unlike the pillow's flag, this one is set on every run of the callback.
			GameState.Set("04_apply_valve");	
		}, false)
		 ).onComplete += delegate(Task a){		 	
	    	ShowTip("04_zoom_pallon_apply_pillow");	    	
		 	m_zoneApplyPillow.Hide();	
	    	m_zoneFindCaddy.Show();	    			    	
		};

	    AddFindToolTask("04_oxygen_caddy", m_layerCaddy.gameObject, m_zoneFindCaddy, 
		delegate(Task task){    	
			// The zoom disables itself on every run, with no task.complete check.
			DisableAt(ZoomDisablingTime);
		});
    }

	public override void OnWrongTool(ApplyToolTask task)
	{		
		string activeTool = InventoryPanel.instance.activeTool.name;
		
		// Either of the two tools on the shared zone skips the base wrong-tool handling. A task
		// whose toolName equals the active tool is forced complete.
		if (task.trigger == m_zoneApplyPillow)
		{
			if ( (activeTool == "03_oxygen_pillow" ) || (activeTool == "03_valve") )
			{
				if( task.toolName == activeTool ) 
				{
					task.complete = true;
				}	
				return;
			}
		}
		base.OnWrongTool(task);			
	}      	
}
