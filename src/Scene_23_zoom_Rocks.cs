/*
 * Runs the rocks close-up: applying the iron rod reveals a dagger, and picking the dagger up
 * closes the zoom. Its single beholder eye is registered under "23_Batiscaf".
 */
using UnityEngine;

public class Scene_23_zoom_Rocks : ZoomSceneWide
{
	[SerializeField] private CompositionSequence m_animInsertRod;
	[SerializeField] private Sprite m_layerDagger;
	[SerializeField] private ActiveZone m_zoneApplyIronRod;
	[SerializeField] private ActiveZone m_zoneFindDagger;
	//beholders
	[SerializeField] private CompositionSequence m_beholder1hide; //midlevel
	[SerializeField] private CompositionSequence m_beholder1come; //midlevel
	[SerializeField] private CompositionSequence m_beholder1idle; //midlevel
	//beholders zones
	[SerializeField] private ActiveZone m_zoneBeholder1hide; //midlevel
	[SerializeField] private ActiveZone m_zoneBeholder1idle; //midlevel
	
	public override void Awake()
	{
		base.Awake();
		m_animInsertRod.Stop();
		
		m_zoneFindDagger.Hide();
		
		ShowTipOnClick(m_zoneApplyIronRod, "23_zoom_stones_knife_click", "23_zoom_stones_knife_click_1");
	}

	public override void Start()
	{
		base.Start();
		
		PlaySound(m_sounds["internoce"], true);
		Beholder.AddBeholderEye("23_Batiscaf",  65, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);
		
		AddApplyToolTask( "25_iron_rod", m_zoneApplyIronRod, delegate(Task task) 
			{
				m_inputBlocker.Show();
				m_zoneApplyIronRod.Hide();
                // The dagger zone appears at once, but input stays blocked until the rod animation
                // ends on a live application.
                m_zoneFindDagger.Show();   

                if (task.complete == false)
                {
                    PlayAnimWithSound(m_animInsertRod, m_sounds["insert_rod"]).onFinish += delegate(CompositionSequence a) 
                        {
                            m_inputBlocker.Hide();
                        };
                }
                else
                {
                    // When the task is already complete, no animation plays, so the blocker raised
                    // above is released right here.
                    m_animInsertRod.Rewind(true);
                    m_inputBlocker.Hide();
                }
            } );
		
		AddFindToolTask( "23_dagger", m_layerDagger.gameObject, m_zoneFindDagger, delegate(Task task) 
			{
                // Picking up the dagger is the last step; the zoom closes after ZoomDisablingTime.
                DisableAt( ZoomDisablingTime );
			} );
	}
}
