/*
 * Holds one find task: taking the locket layer through its zone gives the 06_locket tool and
 * disables the zoom.
 */
using UnityEngine;

public class Scene_09_zoom_flower_right : ZoomSceneTall 
{
	[SerializeField] private ActiveZone m_zoneFindLocket;
	[SerializeField] private Sprite m_layerLocket;

	public override void Start ()
	{
		base.Start ();

		AddFindToolTask("06_locket", m_layerLocket.gameObject, m_zoneFindLocket, task => {
			DisableAt(ZoomDisablingTime);});
	}
}
