/*
 * Runs the fireplace close-up as a chain of three tools: dry grass, then the oil can, then stones.
 * Each step's callback reveals the zone for the next step. Awake hides every later zone, the grass
 * layer and both animations, and Start registers the three apply-tool tasks. A callback plays its
 * sound or animation only when its task is not yet complete; otherwise it sets the end state at
 * once. The stones step sets "22_cave_fire_burns" and closes the zoom when the fire animation
 * ends.
 */
using UnityEngine;

public class Scene_22_zoom_fireplace : ZoomSceneWide
{   
	[SerializeField] private ActiveZone m_zoneApplyDryGrass;
	[SerializeField] private ActiveZone m_zoneApplyOil;
	[SerializeField] private ActiveZone m_zoneApplyStones;
	[SerializeField] private CompositionSequence m_animOil;
	[SerializeField] private CompositionSequence m_animFire;
	[SerializeField] private Sprite m_layerDryGrass;
		
	public override void Awake()
	{
		base.Awake();
		m_zoneApplyOil.Hide();
		m_zoneApplyStones.Hide();

		m_layerDryGrass.Hide();
		
		m_animFire.StopAndHide();
		m_animOil.StopAndHide();
		
		ShowTipOnClick(m_zoneApplyDryGrass, "22_zoom_fireplace_empty_click", "22_zoom_fireplace_empty_click_1");
		ShowTipOnClick(m_zoneApplyOil, "22_zoom_fireplace_grass_click");
		ShowTipOnClick(m_zoneApplyStones, "22_zoom_fireplace_grass_click_after_oil", 
					   "22_zoom_fireplace_grass_click_after_oil_1", "22_zoom_fireplace_grass_click_after_oil_2");
	}
	
	public override void Start()
	{
		base.Start();
		
		AddApplyToolTask( "19_dry_grass", m_zoneApplyDryGrass, delegate(Task task) 
			{
				GameState.SetIfNot("22_zoom_fireplace_apply_seno");
				
				m_zoneApplyDryGrass.Hide();
				m_layerDryGrass.Show();
				m_zoneApplyOil.Show();
				
				if (task.complete == false)
				{
					PlaySound(m_sounds["apply_seno"]);
				}
			} );
		
		AddApplyToolTask( "20_oil_can", m_zoneApplyOil, delegate(Task task)
			{
				m_zoneApplyOil.Hide();

				if (task.complete == false)
				{
					PlayAnimWithSound(m_animOil, m_sounds["oil"]).onFinish += delegate(CompositionSequence a) 
		                {
		                    m_zoneApplyStones.Show();
		                };
				}
				else
				{
					// When the task is already complete, no animation plays and no onFinish fires,
					// so the oil result is shown directly and the stones zone is revealed here
					// instead.
					m_animOil.Show();
					m_animOil.Rewind(true);
					
					m_zoneApplyStones.Show();
				}
			} );
		
		AddApplyToolTask( "22_stones", m_zoneApplyStones, delegate(Task task) 
			{
				m_zoneApplyStones.Hide();

				GameState.Set("22_cave_fire_burns");
				GameState.SetIfNot("22_zoom_fireplace_tool_help");
				
				GenericPanel<InventoryPanel>.instance.DropActiveTool(true, true);
				
				PlayAnimWithSound(m_animFire, m_sounds["apply_stones"]);
				
				// Waits the fire animation's full duration before closing the zoom.
				DisableAt(m_animFire.duration);
			}, true );
    }
	
	public override void OnWrongTool( ApplyToolTask task )
	{
		string tool1 = GenericPanel<InventoryPanel>.instance.activeTool.name;
		// The oil can on the dry-grass zone gets its own tip and skips the default wrong-tool
		// reply.
		if (task.trigger == m_zoneApplyDryGrass && tool1 == "20_oil_can")
		{
			ShowTip("22_zoom_fireplace_empty_oil_click", true);
			return;
		}
		
		base.OnWrongTool( task );
	}
}
