/*
 * Sets up a quest location. Awake wires links to two neighbouring levels, a zoom view and a
 * hidden-object scene, and attaches click tips. Start registers three beholder eyes and then calls
 * ValidateLayers, which runs again every time a zoom closes, so the visible layers follow flags
 * that child scenes set. Once the hidden-object scene's completion flag exists, its entry zone is
 * hidden, the after-tip zone is shown and the chain saw is awarded through ToolFoundScreen.
 */
using UnityEngine;
using System;

public class Scene_20_landsleep : QuestScene 
{
	[SerializeField]ActiveZone m_portal_18Road;
	[SerializeField]ActiveZone m_portal_21CaveStreet;
	[SerializeField]ActiveZone m_zoneZoomStones;
	[SerializeField]ActiveZone m_zoneHo;
	[SerializeField]ActiveZone m_zoneTipStone;
	[SerializeField]ActiveZone m_zoneTipAfterHo;

	[SerializeField] private CompositionSequence m_beholder1hide;
	[SerializeField] private CompositionSequence m_beholder1come;
	[SerializeField] private CompositionSequence m_beholder1idle;

	[SerializeField] private CompositionSequence m_beholder2hide;
	[SerializeField] private CompositionSequence m_beholder2come;
	[SerializeField] private CompositionSequence m_beholder2idle;

	[SerializeField] private CompositionElement m_beholder3hide;
	[SerializeField] private CompositionElement m_beholder3come;
	[SerializeField] private CompositionElement m_beholder3idle;

	[SerializeField] private ActiveZone m_zoneBeholder1hide;
	[SerializeField] private ActiveZone m_zoneBeholder1idle;

	[SerializeField] private ActiveZone m_zoneBeholder2hide;
	[SerializeField] private ActiveZone m_zoneBeholder2idle;

	[SerializeField] private ActiveZone m_zoneBeholder3hide;
	[SerializeField] private ActiveZone m_zoneBeholder3idle;

	public override void Awake()
	{
		base.Awake();

		CreateLevelLink(m_portal_21CaveStreet, "21_cave_street", Cursor.Type.MoveUp);
		CreateLevelLink(m_portal_18Road, "18_road", Cursor.Type.MoveDown);
		CreateZoomLink(m_zoneZoomStones, "20_zoom_stones");
		CreateHOLink(m_zoneHo,"20_landsleep_ho");

		ShowTipOnClick(m_zoneTipStone,"20_click_stones","20_click_stones_1");
		ShowTipOnClick(m_zoneTipAfterHo,"20_click_house_after_ho");

		// Hidden from the start; ValidateLayers shows it only after the hidden-object completion
		// flag is present.
		m_zoneTipAfterHo.Hide();
	}

	public override void Start()
	{
		base.Start();		

		// The third eye passes CompositionElement fields, while the first two pass
		// CompositionSequence fields.
		Beholder.AddBeholderEye(name, 50, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);
		Beholder.AddBeholderEye(name, 51, m_zoneBeholder2hide, m_beholder2hide, m_beholder2come, m_zoneBeholder2idle, m_beholder2idle);
		Beholder.AddBeholderEye(name, 52, m_zoneBeholder3hide, m_beholder3hide, m_beholder3come, m_zoneBeholder3idle, m_beholder3idle);

		Beholder.SetLevelBeholdersCount(name,3);


		ValidateLayers();
	}

	public override void OnZoomClose(ZoomScene zoom)
	{
		base.OnZoomClose(zoom);
		// Re-reads the flags, because the scene that just closed may have set some of them while
		// it was open.
		ValidateLayers();
	}

	void ValidateLayers()
	{
		if(GameState.Has("20_ho_completed"))
		{
			m_zoneHo.Hide();
			m_zoneTipAfterHo.Show();
		}

		// The SetIfNot call sits after &&, so it is only evaluated once the completion flag
		// exists; its separate flag marks the saw award as done for later ValidateLayers calls.
		if(GameState.Has("20_ho_completed") && GameState.SetIfNot("20_landsleep_saw_found"))
		{			
			// The result of Tools.Add goes to the found-tool screen, and the inventory panel
			// reloads in that screen's callback so the new tool appears.
			ToolFoundScreen.Show(Tools.Add("20_chain_saw"), (callback)=>{
				InventoryPanel.Reload();				
			});
		}
	}
}
