/*
 * Card reader on the Tim room door. The doctor card opens it. Any of the four wrong cards is
 * marked Broken, dropped from the hand and shown failing. On a first-time correct card,
 * GS_04_ZOOM_DOOR_OPEN_DOOR is set and the correct-card animation plays. On finish,
 * "04_zoom_dor_open" is set, wrong cards still Normal are removed, and the zoom disables itself.
 * The entrance scene tests the same flag string to open its door.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scene_04_zoom_door : ZoomSceneTall {	
	public const 	string 								GS_04_ZOOM_DOOR_OPEN_DOOR = "gs_04_zoom_door_open_door";	

	[SerializeField] private GameContainer				m_layerHandle;
	[SerializeField] private ActiveZone					m_zoneApplyCard;
	[SerializeField] private CompositionSequence		m_animationApplyCorrectCard;
	[SerializeField] private CompositionSequence		m_animationApplyWrongCard;

	private static Dictionary<string, int> mInventory;

	public override void Awake()
	{
		base.Awake();  
		m_animationApplyWrongCard.StopAndHide();
		m_animationApplyCorrectCard.StopAndHide();
		ShowTipOnClick(m_zoneApplyCard, "04_zoom_door_lock", "04_zoom_door_lock1");
	}
    	
	public override void Start()
	{	
		base.Start();

		AddApplyToolTask("04_doctor_card", m_zoneApplyCard, 
		delegate(Task task){
			m_zoneApplyCard.Hide();
			// The handle and the tip run on every callback, including the already-complete case.
			m_layerHandle.Hide();
			ShowTip("04_zoom_door_apply_card");
			if (!task.complete)
			{	
				GameState.Set(GS_04_ZOOM_DOOR_OPEN_DOOR, true);
				PlayAnimWithSound(m_animationApplyCorrectCard, m_sounds["correct_card"]).onFinish = delegate(CompositionSequence finish) {
					GameState.SetIfNot("04_zoom_dor_open");
					DropWrongCards();
					DisableAt(ZoomDisablingTime);
				};
			}			
		}, false);
	}	

	public override void OnWrongTool(ApplyToolTask task)
	{
		base.OnWrongTool(task);
		
		// Only the four wrong cards get extra handling. Any other wrong tool receives just the
		// base response.
		switch(InventoryPanel.instance.activeTool.name)
		{
			case "03_wrong_card1":
				// Broken cards are skipped by DropWrongCards, which removes only cards still in
				// the Normal state.
				Tools.Get("03_wrong_card1").state = InvToolState.Broken;
				InventoryPanel.instance.DropActiveTool(false, true);
				ApplyWrongCard();			
				break;

			case "03_wrong_card2":
				Tools.Get("03_wrong_card2").state = InvToolState.Broken;
				InventoryPanel.instance.DropActiveTool(false, true);
				ApplyWrongCard();			
				break;

			case "03_wrong_card3":
				Tools.Get("03_wrong_card3").state = InvToolState.Broken;
				InventoryPanel.instance.DropActiveTool(false, true);
				ApplyWrongCard();			
				break;

			case "03_wrong_card4":
				Tools.Get("03_wrong_card4").state = InvToolState.Broken;
				InventoryPanel.instance.DropActiveTool(false, true);
				ApplyWrongCard();			
				break;
		}     	
	}

	private void ApplyWrongCard()
	{	
		// The handle is hidden during the wrong-card animation and shown again when it finishes.
		m_layerHandle.Hide();
	    PlayAnimWithSound(m_animationApplyWrongCard,m_sounds["wrong_card"]).onFinish = delegate (CompositionSequence finish) {
					m_layerHandle.Show();
			        m_animationApplyWrongCard.StopAndHide();
				};
	}

	private void DropWrongCards()
	{
		// Each card is removed only if it is held and still Normal. The panel reloads after each
		// removal, so up to four reloads can occur.
		if (Tools.Have("03_wrong_card1") && Tools.Get("03_wrong_card1").state == InvToolState.Normal)
		{
			Profiles.current.RemoveTool("03_wrong_card1");
			InventoryPanel.Reload(true);
		}
		if (Tools.Have("03_wrong_card2") && Tools.Get("03_wrong_card2").state == InvToolState.Normal)
		{
			Profiles.current.RemoveTool("03_wrong_card2");	
			InventoryPanel.Reload(true);
		}
		if (Tools.Have("03_wrong_card3") && Tools.Get("03_wrong_card3").state == InvToolState.Normal)
		{
			Profiles.current.RemoveTool("03_wrong_card3");
			InventoryPanel.Reload(true);
		}
		if (Tools.Have("03_wrong_card4") && Tools.Get("03_wrong_card4").state == InvToolState.Normal)
		{
			Profiles.current.RemoveTool("03_wrong_card4");	
			InventoryPanel.Reload(true);
		}
	}
}
