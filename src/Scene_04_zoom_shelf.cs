/*
 * Shelf zoom. Applying the gun sets "04_zoom_shelf_is_opened" and reveals the pillow find zone. On
 * a first-time application the shot animation plays and the zone appears when it finishes. Finding
 * the oxygen pillow sets "04_zoom_shelf_pillow_found" and disables the zoom. The entrance scene
 * reads both flags to swap its shelf and pillow layers.
 */
using UnityEngine;

public class Scene_04_zoom_shelf : ZoomSceneTall
{	
	[SerializeField] private CompositionSequence 	        m_animShot;
	[SerializeField] private CompositionElement 	        m_layerPillow;
	[SerializeField] private ActiveZone 	                m_zoneApplyGun;        
	[SerializeField] private ActiveZone 	                m_zoneFindPillow;

	public override void Awake()
	{
		base.Awake();

		m_zoneFindPillow.Hide();
		m_animShot.Stop();
	}
    	
	public override void Start()
	{	
		base.Start();
		ShowTipOnClick(m_zoneApplyGun, "04_zoom_shelf_lock_1","04_zoom_shelf_lock_2");

    	AddApplyToolTask("04_gun", m_zoneApplyGun,
    	delegate(Task task){    
    		m_zoneApplyGun.Hide();
    		GameState.Set("04_zoom_shelf_is_opened");
			if (!task.complete)
			{	
				PlayAnimWithSound(m_animShot,m_sounds["shot"]).onFinish += delegate (CompositionSequence finish) {
					 m_zoneFindPillow.Show();					 					
			    };
			}
			else
			{				
				// The already-complete path rewinds the shot with false and then with true instead
				// of playing it, and shows the pillow zone at once.
				m_animShot.Rewind(false);
				m_animShot.Rewind(true);
				 m_zoneFindPillow.Show();					 					
			}	    		    	
		}, false);

	    AddFindToolTask("03_oxygen_pillow", m_layerPillow.gameObject, m_zoneFindPillow, 
		delegate(Task task){    	
			GameState.Set("04_zoom_shelf_pillow_found");
			DisableAt(ZoomDisablingTime);
		});
    }
}
