/*
 * Pocket 5 zoom: shows a tip on click and offers "03_wrong_card1" as a find task. When the task
 * was not yet complete, the zoom disables itself after ZoomDisablingTime.
 */
using UnityEngine;

public class Scene_03_zoom_pocket_5 : ZoomSceneTall
{
    [SerializeField] private ActiveZone	m_zoneFindBadge;
	[SerializeField] private ActiveZone	m_zoneTip;
	[SerializeField] private Sprite		m_layerCard;

	public override void Awake()
	{
		base.Awake();
		ShowTipOnClick(m_zoneTip, "03_zoom_pocket_5");
	}
    	
	public override void Start()
	{	
		base.Start();
		AddFindToolTask("03_wrong_card1", m_layerCard.gameObject, m_zoneFindBadge, 
		delegate(Task task)
		{
			if (!task.complete)
			{ 
				DisableAt(ZoomDisablingTime); 
			}
		});
	}
}
