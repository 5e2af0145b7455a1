/*
 * Close-up of the post: a stone to find, the towing cable to apply, and a rag that uncovers a
 * plate which plays a slab animation and awards "18_steel_plate". Applying the cable sets
 * "18_zoom_post_cable_applied", which the road, cliff and stones scenes read. Once the stone,
 * cable and plate tasks are all done, the zoom is disabled after the slab animation has had time
 * to play. OnWrongTool swaps in a specific tip for the rope on the cable zone.
 */
using UnityEngine;

public class Scene_18_zoom_post : ZoomSceneTall 
{
	[SerializeField] ActiveZone m_zoneApplyCable;
	[SerializeField] ActiveZone m_zoneApplyRag;
	[SerializeField] ActiveZone m_zoneGetPlate;
	[SerializeField] ActiveZone m_zoneFindStone;


	[SerializeField] CompositionSequence m_animSlab;

	[SerializeField] Sprite m_layerRag;
	[SerializeField] Sprite m_layerCable;
	[SerializeField] Sprite m_layerStone;

	//hide beholderEyesFirst
	[SerializeField]	CompositionSequence m_beholder1hide;
	[SerializeField]	CompositionSequence m_beholder1come;
	[SerializeField]	CompositionSequence m_beholder1idle;

	//beholder 1
	[SerializeField]	ActiveZone m_zoneBeholder1hide;
	[SerializeField]	ActiveZone m_zoneBeholder1idle;


	public override void Awake()
	{
		base.Awake();

		m_zoneGetPlate.Hide();
		m_animSlab.Stop();
		
		m_layerRag.Hide();
		m_layerCable.Hide();

		ShowTipOnClick(m_zoneApplyRag, "18_zoom_post_click_plate");

	}

	public override void Start()
	{
		base.Start();

		// The eye is registered under the level name "18_road" with id 46, so it counts toward
		// that level's beholder total of 4.
		Beholder.AddBeholderEye("18_road", 46,		m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);

		var task1 = AddFindToolTask("22_stones#1", m_layerStone.gameObject, m_zoneFindStone, task =>
		{			
		});

		ShowTipOnClick(m_zoneApplyCable, "18_zoom_post_apply_cable");
		var task2 = AddApplyToolTask("18_towing_cable", m_zoneApplyCable, task =>		
		{
			m_zoneApplyCable.Hide();
			GameState.Set("18_zoom_post_cable_applied");
			m_layerCable.Show();

			if (!task.complete)
				PlaySound(m_sounds["apply_hose"]);
					
		});
		// The rag task is left out of the composite, but the plate zone only appears here, so
		// finishing the plate implies the rag was used.
		AddApplyToolTask("21_rag", m_zoneApplyRag, task =>		
		{
			m_zoneApplyRag.Hide();
			m_zoneGetPlate.Show();
			m_layerRag.Show();
			if (!task.complete)
				PlaySound(m_sounds["apply_rag"]);
		});

		var task4 = AddTriggerTask(m_zoneGetPlate, task =>
		{
			m_zoneGetPlate.Hide();
			if (!task.complete)
			{
				PlayAnimWithSound(m_animSlab, m_sounds["slab"]).onFinish += delegate(CompositionSequence a)
				{
					m_layerRag.Hide();
					ToolFoundScreen.FlyToPanel(m_animSlab, delegate (ToolFoundScreen  tfs)
					{
						Tools.Add("18_steel_plate");
						InventoryPanel.Reload(true);
					});
				};
			}
			else
			{
				m_animSlab.Hide();
			}
		}, Cursor.Type.HandAnimated);

		// The delay adds the slab duration, so the slab animation and its fly to the panel can
		// finish before the zoom is disabled.
		MakeCompositeTask("comp_task", new Task[] { task1, task2, task4 }).onComplete += delegate(Task a)
		{
			DisableAt(ZoomDisablingTime + m_animSlab.duration);
		};
	}


	public override void OnWrongTool(ApplyToolTask task)
	{
		var tool = GenericPanel<InventoryPanel>.instance.activeTool.name;
		// Only the rope applied to the cable zone gets its own tip; every other wrong tool or zone
		// falls through to the base handling.
		if (task.trigger == m_zoneApplyCable && tool == ("22_rope"))
		{
			ShowTip("18_zoom_post_click_with_rope", true);
		}
		else 
		{
			base.OnWrongTool(task);
		}
		
	}

}
