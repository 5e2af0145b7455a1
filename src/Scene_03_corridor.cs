/*
 * Sets up the corridor: zoom links and two level links are created in Awake, and the portal to the
 * Tim room entrance starts hidden. In Start, a click trigger on the door reveals that portal,
 * either after the door animation and sound finish or at once when the task is already complete. A
 * light animation is replayed at random intervals. Validatelayers then hides pocket zooms 3 and 5
 * once either of two game-state flags exists.
 */
using UnityEngine;

public class Scene_03_corridor : QuestScene
{
	private const string	SOUND_05_INTERNOISE	  = "05/05_internoise";

	[SerializeField] private ActiveZone				m_portal_02_ClinicEntrance;
	[SerializeField] private ActiveZone				m_portal_04_TimRoomEntrance;
	[SerializeField] private ActiveZone				m_zoneZoomLift;
	[SerializeField] private ActiveZone				m_zoneZoomPocket_3;
	[SerializeField] private ActiveZone				m_zoneZoomPocket_5;
	[SerializeField] private ActiveZone				m_zoneZoomReception;
	[SerializeField] private ActiveZone				m_zoneClickDoor;
	[SerializeField] private CompositionSequence	m_animationOpenDoor;
	[SerializeField] private CompositionSequence	m_animationLight;

	public override void Awake()
	{
		base.Awake();

		CreateFSZoomLink(m_zoneZoomLift, "03_zoom_lift", Cursor.Type.MoveRightUp);
		CreateZoomLink(m_zoneZoomPocket_3, "03_zoom_pocket_3");
		CreateZoomLink(m_zoneZoomPocket_5, "03_zoom_pocket_5");
		CreateZoomLink(m_zoneZoomReception, "03_zoom_reception");
		CreateLevelLink(m_portal_02_ClinicEntrance, "02_clinic_entrance", Cursor.Type.MoveDown);
		CreateLevelLink(m_portal_04_TimRoomEntrance, "04_tim_room_entrance", Cursor.Type.MoveUp);

		m_portal_04_TimRoomEntrance.Hide();
		// The door animation is held stopped so that it runs only from the door trigger below.
		m_animationOpenDoor.Stop();
	}
    	
	public override void Start()
	{	
		base.Start();
		AudioSystem.StopInternoise();
		// Keeps replaying the light sequence, with the random spacing bounded by 2.0 and 5.0.
		PlayRandomAnimation(2.0f, 5.0f, m_animationLight);
		AddTriggerTask(m_zoneClickDoor,
		delegate(Task task)
		{
			m_zoneClickDoor.Hide();
			if (!task.complete)
			{
				PlayAnimWithSound(m_animationOpenDoor, m_sounds["door_open"]).onFinish = delegate (CompositionSequence finish) {
					m_portal_04_TimRoomEntrance.Show();
				};
			}
			else
			{
				// This is the already-complete path: no sound or playback, and the portal is shown
				// straight away.
				m_animationOpenDoor.Rewind(true);
				m_portal_04_TimRoomEntrance.Show();
			}
		}, Cursor.Type.HandAnimated);
		Validatelayers();
	}	
    
	public override void OnZoomClose(ZoomScene zoom) {
		base.OnZoomClose(zoom);
	}

	protected override void OnFirstVisit()
	{
		base.OnFirstVisit();		
		ShowTip("03_first_visit");
	}

	private void Validatelayers()
	{			    		
		// Either flag is enough. The same pair of flags drives validateLayers in the lift zoom,
		// which hides pockets 1 and 4 instead.
		if( GameState.Has("04_zoom_dor_open") || GameState.Has("03_zoompocket_2_find_card"))
		{
	 		m_zoneZoomPocket_3.Hide();
	    	m_zoneZoomPocket_5.Hide();	    	
		}
	}
}
