/*
 * Drives the bathyscaphe scene through three states read from GameState flags: resting, raised
 * after the first handle's buoy, and gone after the second handle's buoy. In the last state the
 * water-surface portal replaces the close-up portal. ValidateLayers sets animations, layers and
 * portals from those flags, and it runs on Start and after every zoom closes. Each transition
 * animation plays once, guarded by a flag set as it starts, and later calls go straight to the end
 * state.
 */
using UnityEngine;

public class Scene_23_Batiscaf : QuestScene 
{    
	[SerializeField] private ActiveZone m_portal_old_ship;
	[SerializeField] private ActiveZone m_portal_batiscaf_close;
	[SerializeField] private ActiveZone m_portal_water_surface;
	[SerializeField] private ActiveZone m_zoneZoom_Rocks;
	[SerializeField] private CompositionSequence m_animBatiscafOne;
	[SerializeField] private CompositionSequence m_animBatiscafTwo;
	[SerializeField] private CompositionSequence m_animBatiscafThree;
	[SerializeField] private CompositionSequence m_animBatiscafUp;
	[SerializeField] private CompositionSequence m_batiscaf;
	[SerializeField] private GameContainer m_layerTopOpen;
	//beholders
	[SerializeField] private CompositionSequence m_beholder1hide; //midlevel
	[SerializeField] private CompositionSequence m_beholder1come; //midlevel
	[SerializeField] private CompositionSequence m_beholder1idle; //midlevel
	[SerializeField] private CompositionElement m_beholder2hide; //midlevel
	[SerializeField] private CompositionElement m_beholder2come; //midlevel
	[SerializeField] private CompositionElement m_beholder2idle; //midlevel
	[SerializeField] private CompositionSequence m_beholder3hide; //midlevel
	[SerializeField] private CompositionSequence m_beholder3come; //midlevel
	[SerializeField] private CompositionSequence m_beholder3idle; //midlevel
	//beholders zones
	[SerializeField] private ActiveZone m_zoneBeholder1hide; //midlevel
	[SerializeField] private ActiveZone m_zoneBeholder1idle; //midlevel
	[SerializeField] private ActiveZone m_zoneBeholder2hide; //midlevel
	[SerializeField] private ActiveZone m_zoneBeholder2idle; //midlevel
	[SerializeField] private ActiveZone m_zoneBeholder3hide; //midlevel
	[SerializeField] private ActiveZone m_zoneBeholder3idle; //midlevel
	
    public override void Awake()
    {
        base.Awake();
        CreateZoomLink(m_zoneZoom_Rocks, "23_zoom_Rocks");
        CreateLevelLink(m_portal_old_ship, "25_old_ship", Cursor.Type.Zoom);
        CreateLevelLink(m_portal_batiscaf_close, "24_batiscaf_close", Cursor.Type.Zoom);
        CreateLevelLink(m_portal_water_surface, "26_water_surface", Cursor.Type.MoveUp);

        
        m_animBatiscafTwo.StopAndHide();
        m_animBatiscafThree.StopAndHide();
        m_animBatiscafUp.StopAndHide();
        m_portal_water_surface.Hide();
        m_layerTopOpen.Hide();
    }
	
	public override void Start()
	{
		base.Start();
		
		PlaySound(m_sounds["internoce"], true);
		Beholder.AddBeholderEye(name,  62, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);
		Beholder.AddBeholderEye(name,  63, m_zoneBeholder2hide, (Sprite)m_beholder2hide, (Sprite)m_beholder2come, m_zoneBeholder2idle, (Sprite)m_beholder2idle);
		Beholder.AddBeholderEye(name,  64, m_zoneBeholder3hide, m_beholder3hide, m_beholder3come, m_zoneBeholder3idle, m_beholder3idle);
		
		// Set to four: three eyes are added here, and Scene_23_zoom_Rocks adds one more under
		// "23_Batiscaf".
		Beholder.SetLevelBeholdersCount( name, 4 );
		
		ValidateLayers();
	}
	
	public override void OnZoomClose(ZoomScene zoom)
	{
		base.OnZoomClose(zoom);
		
		ValidateLayers();
	}

    protected override void OnFirstVisit()
    {
        base.OnFirstVisit();
        ShowTip("23_first_visit", true);
    }
	
	/// <summary>
	/// The blocks run in order and are not exclusive. With both buoy flags set, the first block
	/// starts animation two and the third block then stops it.
	/// </summary>
	public void ValidateLayers()
	{
		if (GameState.Has("24_zoom_bat_handle_1_buoy_applyed"))
		{
			m_animBatiscafOne.StopAndHide();
			// The flag is set before the rise animation plays, so later calls show animation two
			// and the open top directly.
			if (!GameState.Has("23_batiscaf_first_play"))
			{
                GameState.Set("23_batiscaf_first_play");

                ShowTip("23_after_first_bouy_applied", true);

				m_animBatiscafUp.ShowAndPlay();
				PlaySound(m_sounds["23_ballun_1"]);
				m_animBatiscafUp.onFinish += delegate(CompositionSequence finish) 
				                             {
				                                m_animBatiscafUp.StopAndHide();
												m_animBatiscafTwo.ShowAndPlay();
												m_layerTopOpen.Show();
				                             };
			}
			else
			{
				m_animBatiscafTwo.ShowAndPlay();
				m_layerTopOpen.Show();
			}
		}
		
		// This is the end state on later calls. It is checked before the block below, so it does
		// not apply on the call that first sets the flag.
		if (GameState.Has("23_batiscaf_anim_up_played"))
		{
			m_animBatiscafOne.Hide();
			m_animBatiscafTwo.Hide();
			m_layerTopOpen.Hide();
			m_portal_batiscaf_close.Hide();
			m_portal_water_surface.Show();
		}
		
		// The block is gated on the result of SetIfNot, the same call that sets
		// "23_batiscaf_anim_up_played" for the check above.
		if (GameState.Has("24_zoom_bat_handle_2_buoy_applyed")
		&& GameState.SetIfNot("23_batiscaf_anim_up_played"))
        {
			m_animBatiscafOne.StopAndHide();
			m_animBatiscafTwo.StopAndHide();
            m_portal_batiscaf_close.Hide();
            // Input stays blocked from here until one second after animation three finishes.
            m_inputBlocker.Show();
            // The open-top layer is removed three seconds into the animation.
            AddTimer( 3, delegate(Timer t) 
                {
                    m_layerTopOpen.Hide();
                } );

            PlayAnimWithSound(m_animBatiscafThree, m_sounds["23_ballun_2"]).onFinish += delegate(CompositionSequence finish) 
                {
                    // One second after the animation ends, the bathyscaphe is removed and the
                    // surface portal replaces the close-up portal.
                    AddTimer( 1, delegate(Timer timer) 
                    { 
                        m_batiscaf.Hide();
                        m_animBatiscafThree.FadeOutAndHide();
                        m_inputBlocker.Hide(); 
                        m_portal_batiscaf_close.Hide(); 
                        m_portal_water_surface.Show(); 
                    });
                };
        }
    }
}
