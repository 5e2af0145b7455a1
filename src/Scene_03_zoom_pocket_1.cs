/*
 * Pocket 1 zoom: clicking the tip zone shows a tip, and a find task hands out the tool
 * "03_wrong_card4". When the task was not yet complete, the zoom disables itself after
 * ZoomDisablingTime.
 */
using UnityEngine;

public class Scene_03_zoom_pocket_1 : ZoomSceneWide
{
	[SerializeField] private ActiveZone	m_zoneFindCard;
	[SerializeField] private ActiveZone	m_zoneTip;
	[SerializeField] private Sprite		m_layerBadge;

	public override void Awake()
	{
		base.Awake();
		ShowTipOnClick(m_zoneTip, "03_zoom_pocket_1");
	}
    	
	public override void Start()
	{	
		base.Start();
		AddFindToolTask("03_wrong_card4", m_layerBadge.gameObject, m_zoneFindCard, 
		delegate(Task task)
		{
			if (!task.complete)
			{ 			
				DisableAt(ZoomDisablingTime); 			
			}
		});
	}
}
