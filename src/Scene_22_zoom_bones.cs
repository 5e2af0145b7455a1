/*
 * Zoom view on bones with a tip zone and one bone to pick up; taking the bone calls DisableAt with
 * ZoomDisablingTime.
 */
using UnityEngine;

public class Scene_22_zoom_bones : ZoomSceneWide 
{
	[SerializeField]ActiveZone m_zoneFindBone;
	[SerializeField]ActiveZone m_zoneTipBones;

	[SerializeField]Sprite m_layerBone;	

	public override void Awake()
	{
		base.Awake();

		ShowTipOnClick(m_zoneTipBones,"22_zoom_bones_click");
	}

	public override void Start()
	{
		base.Start();

		AddFindToolTask("22_bone",m_layerBone.gameObject,m_zoneFindBone, (task)=>
		{
			DisableAt(ZoomDisablingTime);
		});	
	}	
}
