/*
 * Tim room entrance: creates zoom links, portals and tips, and offers a one-time cutscene trigger.
 * ValidateLayers maps game state and inventory onto visible layers. It runs in Start and after
 * every zoom closes, so results from the door, holster, shelf and balloon zooms appear on return.
 * Once the door zoom's flag exists, it removes all four wrong cards and marks the door open. It
 * then either plays the opening animation or rewinds it, depending on a second stored flag. The TV
 * tip zone stays hidden until the cutscene trigger fires.
 */
using UnityEngine;

public class Scene_04_tim_room_entrance : QuestScene
{
	private const string	SOUND_05_INTERNOISE			= "05/05_internoise";
	private const string	GS_04_TIM_ROOM_OPENING_ROOM	= "gs_04_tim_room_opening_room";

	[SerializeField] private ActiveZone					m_portal_03_Corridor;
	[SerializeField] private ActiveZone					m_portal_05_TimRoom;

	[SerializeField] private ActiveZone					m_zoneZoomBallon;
	[SerializeField] private ActiveZone					m_zoneZoomDoor;
	[SerializeField] private ActiveZone					m_zoneZoomPoster;
	[SerializeField] private ActiveZone					m_zoneZoomShelf;
	[SerializeField] private ActiveZone					m_zoneZoomHolster;
	[SerializeField] private ActiveZone					m_zoneTipCop;
	[SerializeField] private ActiveZone					m_zoneTipTv;
	[SerializeField] private ActiveZone					m_zoneTipDoor;
	[SerializeField] private ActiveZone					m_zoneCutscene;

	[SerializeField] private CompositionSequence		m_animationOpenDoor;
	[SerializeField] private CompositionSequence		m_animationLightOpenDoor;
	[SerializeField] private CompositionSequence		m_animationLightCloseDoor;
	[SerializeField] private CompositionSequence		m_animationLightIdle;

	[SerializeField] private GameContainer				m_layerBalloon;
	[SerializeField] private Sprite						m_layerGun;
	[SerializeField] private Sprite						m_layerShelfDoorOpened;
	[SerializeField] private Sprite						m_layerShelfDoorClosed;
	[SerializeField] private Sprite						m_layerPillow;
	[SerializeField] private Sprite						m_layerCushin;
	[SerializeField] private Sprite						m_layerValve;

	public override void Awake()
	{
		base.Awake();

		m_animationOpenDoor.Stop();
		m_layerShelfDoorOpened.Hide();
		m_layerCushin.Hide();
		m_layerValve.Hide();
		// Revealed only from ValidateLayers, after the door has been opened in the door zoom.
		m_portal_05_TimRoom.Hide();
		m_zoneTipTv.Hide();

		// Registered while hidden. It becomes clickable only after the cutscene trigger shows the
		// zone.
		ShowTipOnClick(m_zoneTipTv, "04_click_tv_after_cutscene", "04_click_tv_after_cutscene1", "04_click_tv_after_cutscene2");
	}

	public override void Start()
	{
		base.Start();		

		AudioSystem.PlaySound(SOUND_05_INTERNOISE);
    	
		PlayRandomAnimation(2.0f, 5.0f, m_animationLightIdle);
 	
    	ValidateLayers();

    	CreateZoomLink(m_zoneZoomBallon, "04_zoom_ballon");
		CreateZoomLink(m_zoneZoomDoor, "04_zoom_door");
		CreateZoomLink(m_zoneZoomPoster, "04_zoom_poster");
		CreateZoomLink(m_zoneZoomShelf, "04_zoom_shelf");
		CreateZoomLink(m_zoneZoomHolster, "04_zoom_holster");

		CreateLevelLink(m_portal_03_Corridor, "03_corridor", Cursor.Type.MoveDown);
		CreateLevelLink(m_portal_05_TimRoom, "05_tim_room", Cursor.Type.MoveRight);
		
		ShowTipOnClick(m_zoneTipCop, "04_click_cop");
		ShowTipOnClick(m_zoneTipDoor, "04_door_clock");
		
		AddTriggerTask(m_zoneCutscene, 
		delegate(Task task)
		{
			m_zoneCutscene.Hide();
			if (!task.complete)
			{				
				// The callback passed to PlayMovie starts the sound and the voice. onFinish stops
				// both explicitly and then unlocks the TV tip.
				PlayMovie("04_look_at_tim", 9.41f, "04_look_at_tim.srt", delegate() { 
					PlaySound(m_sounds["04_cutscene_looc_at_Tim_sound"]);
					PlayVoice(m_sounds["04_cutscene_looc_at_Tim_voice"]);
				}).onFinish = delegate ()
				{					
					StopSound(m_sounds["04_cutscene_looc_at_Tim_sound"]);
					StopVoice(m_sounds["04_cutscene_looc_at_Tim_voice"]);			
					ShowTip("04_after_cutscene_tv");
					m_zoneTipTv.Show();
				};
			}
			else
			{
				// When the trigger is already complete, the TV tip is unlocked without replaying
				// the movie.
				m_zoneTipTv.Show();
			}
		}, Cursor.Type.Zoom);
	}

	public override void OnZoomClose(ZoomScene zoom) {
		base.OnZoomClose(zoom);
		ValidateLayers();
	}

	private void ValidateLayers()
	{					
		if (GameState.Has("04_zoom_holster_gun_found"))
		{
			m_layerGun.Hide();
		}

		if (GameState.Has("gs_04_zoom_door_open_door"))
		{
	 		// Once the door is open, the cutscene trigger is no longer offered.
	 		m_zoneCutscene.Hide();
		}

		if (GameState.Has("gs_04_zoom_door_open_door"))
		{			
	    	// The choice of light loop follows the door state: the open-door loop here, the
	    	// closed-door loop in the else branch.
	    	PlayRandomAnimation(2.0f, 5.0f, m_animationLightOpenDoor);

			// All four wrong cards are removed from the current profile whenever this branch runs,
			// whether or not the door zoom already dropped or broke them.
			Profiles.current.RemoveTool("03_wrong_card1");
			Profiles.current.RemoveTool("03_wrong_card2");
			Profiles.current.RemoveTool("03_wrong_card3");
			Profiles.current.RemoveTool("03_wrong_card4");	

			GameState.SetIfNot("04_zoom_dor_open");

			// The branch follows SetIfNot's result. The animated opening, with the portal shown on
			// finish, runs when it reports true. Otherwise the portal shows at once and the
			// animation is rewound.
			if (GameState.SetIfNot(GS_04_TIM_ROOM_OPENING_ROOM, true))
			{
				PlayAnimWithSound(m_animationOpenDoor, m_sounds["door_open"]).onFinish = delegate (CompositionSequence finish) {
					m_portal_05_TimRoom.Show();
				};
			}
			else
			{
				m_portal_05_TimRoom.Show();				
				m_animationOpenDoor.Rewind(true);
			}
		}
		else
		{
			PlayRandomAnimation(2.0f, 5.0f, m_animationLightCloseDoor);
		}

		// Taking the caddy in the balloon zoom removes it from this view.
		if (Tools.Have("04_oxygen_caddy"))
		{
			m_layerBalloon.Hide();
		}

		if (GameState.Has("04_zoom_shelf_is_opened"))
		{				
			m_layerShelfDoorClosed.Hide();
			m_layerShelfDoorOpened.Show();
		}

		if (GameState.Has("04_zoom_shelf_pillow_found"))
		{				
			m_layerPillow.Hide();
		}

		// The cushion and valve layers reflect what was applied in the balloon zoom, and appear
		// only while the caddy is not in inventory.
		if (GameState.Has("04_apply_oxygen") && !Tools.Have("04_oxygen_caddy"))
		{
			m_layerCushin.Show();		
		}

		if (GameState.Has("04_apply_valve") && !Tools.Have("04_oxygen_caddy"))
		{
			m_layerValve.Show();		
		}
	}	

	protected override void OnFirstVisit()
	{
		base.OnFirstVisit();		

		ShowTip("04_first_visit");
	}
}
