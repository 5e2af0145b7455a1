/*
 * Zoom view where the player finds "24_ring", which is later applied in Scene_25_zoom_buoy,
 * alongside a tip zone and one beholder eye. The eye is registered under "24_batiscaf_close"
 * rather than under this scene's own name.
 */
using UnityEngine;

public class Scene_24_zoom_tim : ZoomSceneWide
{
	[SerializeField]
	Sprite m_layerRing;
	[SerializeField]
	ActiveZone m_zoneFindRing;
	[SerializeField]
	ActiveZone m_zoneTipTim;

	[UnityEngine.SerializeField]
	CompositionSequence m_beholder1hide;
	[UnityEngine.SerializeField]
	CompositionSequence m_beholder1come;
	[UnityEngine.SerializeField]
	CompositionSequence m_beholder1idle;

	[UnityEngine.SerializeField]
	ActiveZone m_zoneBeholder1hide;
	[UnityEngine.SerializeField]
	ActiveZone m_zoneBeholder1idle;


	public override void Awake()
	{
		base.Awake ();
		
		ShowTipOnClick(m_zoneTipTim, new string[] {
			"24_zoom_tim_click",
			"24_zoom_tim_click_1"
		});
	}

	public override void Start()
	{
		base.Start ();
		
		PlaySound(m_sounds["internoce"], true);

		Beholder.AddBeholderEye
		(
			"24_batiscaf_close", 68,
			m_zoneBeholder1hide, m_beholder1hide, m_beholder1come,
			m_zoneBeholder1idle, m_beholder1idle
			);
		
		// The callback is empty, so finding the ring has no effect in this scene beyond the task
		// itself.
		AddFindToolTask("24_ring", m_layerRing.gameObject, m_zoneFindRing, delegate(Task task){});
	}

}
