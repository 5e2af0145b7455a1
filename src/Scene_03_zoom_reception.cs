/*
 * Reception zoom. It links to the full-screen "03_zoom_tim_case" scene and offers the valve as a
 * find task. Each run of that task's callback hides the valve zone, and the zoom is not disabled.
 */
using UnityEngine;

public class Scene_03_zoom_reception : ZoomSceneWide
{
	[SerializeField] private ActiveZone	m_zoneZoomTimCase;
	[SerializeField] private ActiveZone	m_zoneFindValve;
	[SerializeField] private Sprite		m_layerValve;

	public override void Awake()
	{
		base.Awake();
		CreateFSZoomLink(m_zoneZoomTimCase, "03_zoom_tim_case", Cursor.Type.Zoom);
	}
    	
	public override void Start()
	{	
		base.Start();
			
		AddFindToolTask("03_valve", m_layerValve.gameObject, m_zoneFindValve, 
		delegate(Task task)
		{
			m_zoneFindValve.Hide();
		});
	}
}
