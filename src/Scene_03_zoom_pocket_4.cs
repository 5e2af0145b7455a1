/*
 * Pocket 4 zoom: a find task for "03_wrong_card2" with no tip zone. A first-time find disables the
 * zoom after ZoomDisablingTime.
 */
using UnityEngine;

public class Scene_03_zoom_pocket_4 : ZoomSceneTall
{	
	[SerializeField] private ActiveZone		m_zoneFindCard;
	[SerializeField] private Sprite			m_layerCard;

	public override void Awake()
	{
		base.Awake();
	}
    	
	public override void Start()
	{	
		base.Start();
		AddFindToolTask("03_wrong_card2", m_layerCard.gameObject, m_zoneFindCard,
		delegate(Task task)
		{
			if (!task.complete)
			{ 				
				DisableAt(ZoomDisablingTime);
			}
		});
	}
}
