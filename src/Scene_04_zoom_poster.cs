/*
 * Poster zoom that does nothing except show a tip on click, using the zoom cursor.
 */
using UnityEngine;

public class Scene_04_zoom_poster : ZoomSceneWide
{	
	[SerializeField] private ActiveZone		m_zoneTip;

	public override void Awake()
	{
		base.Awake();
		m_zoneTip.cursor	= Cursor.Type.Zoom;
		ShowTipOnClick(m_zoneTip, "04_zoom_poster");
	}
    	
	public override void Start()
	{	
		base.Start();		
	}
}
