/*
 * Shows the bathyscaphe close-up, with zoom links to both handles, the welding apparatus and
 * "24_zoom_tim", plus a link back down to "23_Batiscaf". ValidateLayers reads progress flags on
 * Start and after each zoom closes, and it shows or hides the electrode and welding layers. After
 * each buoy is applied, it loads "23_Batiscaf", where that scene plays the matching animation.
 * Once the first buoy is in, this scene switches to its second animation and offers the second
 * handle, the balloon and the flashlight.
 */
using UnityEngine;

public class Scene_24_batiscaf_close : QuestScene 
{
	[SerializeField] private CompositionSequence m_animBatiscafOne;
	[SerializeField] private CompositionSequence m_animBatiscafTwo;
	[SerializeField] private Sprite m_layerWeldingApparatus;
	[SerializeField] private Sprite m_layerElectrode;
	[SerializeField] private Sprite m_layerBalloon;
	[SerializeField] private Sprite m_layerFlashlight;
	
	[SerializeField] private ActiveZone m_portal_23_Batiscaf;
	[SerializeField] private ActiveZone m_zoneZoomBatHandle_1;
	[SerializeField] private ActiveZone m_zoneZoomBatHandle_2;
	[SerializeField] private ActiveZone m_zoneZoomWeldingApparatus;
	[SerializeField] private ActiveZone m_zoneTimChoke;
	[SerializeField] private ActiveZone m_zoneFindBalloon;
	[SerializeField] private ActiveZone m_zoneFindFlashlight;

	//beholders
	[SerializeField] private CompositionSequence m_beholder1hide; //midlevel
	[SerializeField] private CompositionSequence m_beholder1come; //midlevel
	[SerializeField] private CompositionSequence m_beholder1idle; //midlevel
	[SerializeField] private CompositionElement m_beholder2hide; //midlevel
	[SerializeField] private CompositionElement m_beholder2come; //midlevel
	[SerializeField] private CompositionElement m_beholder2idle; //midlevel
	//beholders zones
	[SerializeField] private ActiveZone m_zoneBeholder1hide; //midlevel
	[SerializeField] private ActiveZone m_zoneBeholder1idle; //midlevel
	[SerializeField] private ActiveZone m_zoneBeholder2hide; //midlevel
	[SerializeField] private ActiveZone m_zoneBeholder2idle; //midlevel
	
    public override void Awake()
    {
        base.Awake();
        CreateZoomLink(m_zoneZoomBatHandle_1, "24_zoom_bat_handle_1");
        CreateZoomLink(m_zoneZoomBatHandle_2, "24_zoom_bat_handle_2");
        CreateZoomLink(m_zoneZoomWeldingApparatus, "24_zoom_welding_apparatus");
        CreateZoomLink(m_zoneTimChoke, "24_zoom_tim");
        CreateLevelLink(m_portal_23_Batiscaf, "23_Batiscaf", Cursor.Type.MoveDown);
        
        m_animBatiscafTwo.StopAndHide();
        m_layerElectrode.Hide();
        m_zoneFindBalloon.Hide();
        m_zoneFindFlashlight.Hide();
        
        m_zoneZoomBatHandle_2.Hide();
    }
	
	public override void Start()
	{
		base.Start();
		
		PlaySound(m_sounds["internoce"], true);
		Beholder.AddBeholderEye(name,  66, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);
		Beholder.AddBeholderEye(name,  67, m_zoneBeholder2hide, (Sprite)m_beholder2hide, (Sprite)m_beholder2come, m_zoneBeholder2idle, (Sprite)m_beholder2idle);
		// Three eyes are counted for this name, while two are added here.
		Beholder.SetLevelBeholdersCount( name, 3 );
		
		m_returnLocationID = "23_Batiscaf";
        AddFindToolTask( "24_balloon", m_layerBalloon.gameObject, m_zoneFindBalloon);
        AddFindToolTask( "24_flashlight", m_layerFlashlight.gameObject, m_zoneFindFlashlight);
        
		ValidateLayers();
	}

	public override void OnZoomClose(ZoomScene zoom)
	{
		base.OnZoomClose(zoom);
		
		ValidateLayers();
	}
	
	public void ValidateLayers()
	{
		if (GameState.Has("24_zoom_welding_apparatus_electrode_applied"))
		{
			m_layerElectrode.Show();
		}
		
		// Checked after the electrode block, so once the apparatus is found both layers end up
		// hidden even if the electrode flag is set.
		if (GameState.Has("24_zoom_welding_apparatus_found"))
		{
			m_layerElectrode.Hide();
			m_layerWeldingApparatus.Hide();
		}
		
		// LoadLevel does not end this method, so the later blocks still run in this call. On
		// return, 23_Batiscaf has set "23_batiscaf_first_play", so only the last block applies.
		if (GameState.Has("24_zoom_bat_handle_1_buoy_applyed") && !GameState.Has("23_batiscaf_first_play"))
		{
			m_zoneZoomBatHandle_2.Show();
			m_zoneFindBalloon.visible = !Tools.Have("24_balloon");
			m_zoneFindFlashlight.visible = !Tools.Have("24_flashlight"); 
			App.LoadLevel("23_Batiscaf");
		}
		
		// Same hand-off for the second buoy, until 23_Batiscaf records
		// "23_batiscaf_anim_up_played".
		if (GameState.Has("24_zoom_bat_handle_2_buoy_applyed") && !GameState.Has("23_batiscaf_anim_up_played"))
        {
			App.LoadLevel("23_Batiscaf");
		}
		
		if (GameState.Has("24_zoom_bat_handle_1_buoy_applyed"))
		{
			m_animBatiscafOne.StopAndHide();
			m_zoneZoomBatHandle_1.Hide();
			m_zoneTimChoke.transform.position = new Vector3(761, 703, -500);
			
			m_animBatiscafTwo.ShowAndPlay();
			m_zoneZoomBatHandle_2.Show();
			// The balloon and flashlight zones stay visible only while their tool is not already
			// held, so an item already found is not offered again.
			m_zoneFindBalloon.visible = !Tools.Have("24_balloon");
			m_zoneFindFlashlight.visible = !Tools.Have("24_flashlight");             
		}
	}
}
