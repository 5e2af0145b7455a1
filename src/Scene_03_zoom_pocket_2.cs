/*
 * Pocket 2 zoom, where the doctor card is found. Every run of the callback sets
 * "03_zoompocket_2_find_card", which the corridor and lift scenes test to hide other pocket zooms.
 * A first-time find also disables the zoom after ZoomDisablingTime.
 */
using UnityEngine;

public class Scene_03_zoom_pocket_2 : ZoomSceneTall
{
	[SerializeField] private Sprite			m_layerCard;
	[SerializeField] private ActiveZone		m_zoneTip;
	[SerializeField] private ActiveZone		m_zoneFindBadge;

	public override void Awake()
	{
		base.Awake();
		ShowTipOnClick(m_zoneTip, "03_zoom_pocket_2");
	}
   
	public override void Start()
	{
		base.Start();
		AddFindToolTask("04_doctor_card", m_layerCard.gameObject, m_zoneFindBadge, 
		delegate(Task task)
		{
			GameState.SetIfNot("03_zoompocket_2_find_card");
			if (!task.complete)
			{ 
				DisableAt(ZoomDisablingTime); 
			}
		});
	}
}
