/*
 * Zoom view on a stone where a chess piece and a medallion part can be picked up. Taking the
 * medallion part shows the ground zone. Applying the steel plate there sets the dig flag that the
 * street location reads to drop the stone, plays the digging animation and calls DisableAt with
 * its duration.
 */
using UnityEngine;

public class Scene_21_zoom_stone : ZoomSceneTall 
{
	[SerializeField]ActiveZone m_zoneApplyMetalPlate;
	[SerializeField]ActiveZone m_zoneFindMedallionPart;
	[SerializeField]ActiveZone m_zoneFindChess;

	[SerializeField]Sprite m_layerMedallionPart;
	[SerializeField]Sprite m_layerChess;

	[SerializeField]
	CompositionSequence m_animDigging;
	
	public override void Awake()
	{
		base.Awake();
		m_zoneApplyMetalPlate.Hide();
		m_animDigging.Stop();

		ShowTipOnClick(m_zoneApplyMetalPlate,"21_zoom_stone_ground_click", "21_zoom_stone_ground_click_1");
	}

	public override void Start()
	{		
		base.Start();

		AddFindToolTask("06_chess#7",m_layerChess.gameObject,m_zoneFindChess);

		AddFindToolTask("27_medallion_parts#1",m_layerMedallionPart.gameObject,m_zoneFindMedallionPart,(task)=>
		{
			m_zoneApplyMetalPlate.Show();
		});


		AddApplyToolTask("18_steel_plate",m_zoneApplyMetalPlate,(task)=>
		{
			m_zoneApplyMetalPlate.Hide();			
			// Read by the street location's ValidateLayers once this zoom closes, which starts the
			// stone fall.
			GameState.Set("21_zoom_stone_digged");
			GameState.SetIfNot("21_zoom_stone_tool_help");
			// The active tool is dropped only while 19_zoom_stones_grass_found is missing; the
			// same condition, evaluated once in Start, is passed as the last argument of
			// AddApplyToolTask.
			if(GameState.Has("19_zoom_stones_grass_found") == false)
				GenericPanel<InventoryPanel>.instance.DropActiveTool();
			PlayAnimWithSound(m_animDigging,m_sounds["digging"]);
			DisableAt(m_animDigging.duration);
		},GameState.Has("19_zoom_stones_grass_found") == false);
	}

}
