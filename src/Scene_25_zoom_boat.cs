/*
 * Boat zoom where the iron rod and a medallion part can be found. Finding the medallion reveals
 * the rope that "23_dagger" cuts, after which the zoom disables itself.
 */
using UnityEngine;

public class Scene_25_zoom_boat : ZoomSceneWide
{
	[SerializeField]
	CompositionSequence m_animCutRope;
	
	[SerializeField]
	Sprite m_layerBuoy;

	[SerializeField]
	Sprite m_layerIronRod;
	[SerializeField]
	Sprite m_layerMedallion;
	
	[SerializeField]
	ActiveZone m_zoneApplyDagger;
	[SerializeField]
	ActiveZone m_zoneFindIronRod;
	[SerializeField]
	ActiveZone m_zoneFindMedallion;
	
	public override void Awake()
	{
		base.Awake ();
		
		m_animCutRope.Stop();
		// The dagger zone stays hidden until the medallion callback shows it.
		m_zoneApplyDagger.Hide();
		
		ShowTipOnClick(m_zoneApplyDagger, new string[] {
			"25_zoom_boat_rope_click"
		});
	}

	public override void Start()
	{
		base.Start ();
		
		PlaySound(m_sounds["internoce"], true);

		// iron rod
		AddFindToolTask("25_iron_rod", m_layerIronRod.gameObject, m_zoneFindIronRod);
		
		// medallion
		AddFindToolTask("27_medallion_parts#2", m_layerMedallion.gameObject, m_zoneFindMedallion, delegate(Task task) {

			// cut the rope
			m_zoneApplyDagger.Show();

		});
		
		// cut the rope
		AddApplyToolTask("23_dagger", m_zoneApplyDagger, delegate(Task task) {

			m_zoneApplyDagger.Hide();

			// A fresh cut keeps the zoom open for the length of the cut animation. A completed
			// task rewinds the animation instead of playing it and closes after the standard
			// delay.
			if (!task.complete) {

				PlayAnimWithSound(m_animCutRope, m_sounds["cut_rope"], false);
				
				DisableAt (m_animCutRope.duration);
				
			} else {

				m_animCutRope.Rewind(true);

				DisableAt (ZoomDisablingTime);
			}
			
		}, false);

	}
}
