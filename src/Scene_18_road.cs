/*
 * The road location ties together the post, road close-up and cliff scenes. Awake hides the zones
 * that unlock later and sets up the level and zoom links. Start registers the ambience, three
 * beholder eyes, the bucket and cable find tasks, the wheel trigger that reveals the cable zone,
 * and the Tim dialog trigger. ValidateLayers runs after Start and after every zoom closes. It
 * works out what is visible from flags set here and in other scenes: cable applied at the post,
 * Tim rescued at the cliff, dialog played, and chip found.
 */
using UnityEngine;

public class Scene_18_road : QuestScene 
{
	[SerializeField]	ActiveZone m_zoneZoomPost;
	[SerializeField]	ActiveZone m_zoneZoomRoad;
	[SerializeField]	ActiveZone m_portal19Cliff;
	[SerializeField]	ActiveZone m_portal20Landsleep;
	//zone click to wheel
	[SerializeField]	ActiveZone m_zoneClickWheel;
	//zone to find cable
	[SerializeField]	ActiveZone m_zoneFindCable;
	//zone to click tim
	[SerializeField]	ActiveZone m_zoneTimDialog;
	[SerializeField]	ActiveZone m_zoneTipRoad;
	[SerializeField]	CompositionSequence m_animSmoke;
	[SerializeField]	CompositionSequence m_animTimIdle;
	[SerializeField]	CompositionSequence m_animWheel;
	[SerializeField]	Sprite m_layerFindCable;
	[SerializeField]	Sprite m_layerCable;
	[SerializeField]	Sprite m_layerBucket;
	[SerializeField]	Sprite m_layerChip;

	//hide beholderEyesFirst
	[SerializeField]	CompositionSequence m_beholder1hide;
	[SerializeField]	CompositionSequence m_beholder1come;
	[SerializeField]	CompositionSequence m_beholder1idle;

	//hide beholderEyesSecond
	[SerializeField]	CompositionElement m_beholder2hide;
	[SerializeField]	CompositionElement m_beholder2come;
	[SerializeField]	CompositionElement m_beholder2idle;	

	//hide beholderEyesThird
	[SerializeField]	CompositionElement m_beholder3hide;
	[SerializeField]	CompositionElement m_beholder3come;
	[SerializeField]	CompositionElement m_beholder3idle;

	//beholder 1
	[SerializeField]	ActiveZone m_zoneBeholder1hide;
	[SerializeField]	ActiveZone m_zoneBeholder1idle;
	//beholder 2
	[SerializeField]	ActiveZone m_zoneBeholder2hide;
	[SerializeField]	ActiveZone m_zoneBeholder2idle;
	//beholder 3
	[SerializeField]	ActiveZone m_zoneBeholder3hide;
	[SerializeField]	ActiveZone m_zoneBeholder3idle;

	[SerializeField]	ActiveZone m_zoneFindBucket;

	public override void Awake()
	{
		base.Awake();
		m_zoneZoomRoad.Hide();
		m_zoneFindCable.Hide();
		m_zoneTimDialog.Hide();
		
		m_animSmoke.StopAndHide();
		m_animTimIdle.StopAndHide();
		m_animWheel.Stop();
		
		m_layerCable.Hide();
		m_layerChip.Hide();

		//normal links
		CreateLevelLink(m_portal20Landsleep, "20_landsleep", Cursor.Type.MoveUp);
		CreateLevelLink(m_portal19Cliff, "19_cliff", Cursor.Type.MoveRightDown);
		
		
		//zoom links
		CreateZoomLink(m_zoneZoomPost, "18_zoom_post");
		CreateZoomLink(m_zoneZoomRoad, "18_zoom_road");


		ShowTipOnClick(m_zoneTipRoad, "18_click_road");


	}

	public override void Start()
	{
		base.Start();
 
		PlaySound(m_sounds["road"], true);

		Beholder.AddBeholderEye(name, 43,		m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);
		Beholder.AddBeholderEye(name, 44, 	m_zoneBeholder2hide, m_beholder2hide, m_beholder2come, m_zoneBeholder2idle, m_beholder2idle);
		Beholder.AddBeholderEye(name, 45,		m_zoneBeholder3hide, m_beholder3hide, m_beholder3come, m_zoneBeholder3idle, m_beholder3idle);

		// The count is 4 while only 43 to 45 are registered here, because Scene_18_zoom_post
		// registers eye 46 under "18_road".
		Beholder.SetLevelBeholdersCount(name, 4);

		AddFindToolTask("08_bucket", m_layerBucket.gameObject, m_zoneFindBucket);

		// Either branch ends with the cable zone shown, so the towing cable can only be found
		// after the wheel has been used, live or restored.
		AddTriggerTask(m_zoneClickWheel, task => 
		{
			m_zoneClickWheel.Hide();
			if (!task.complete)
			{
				PlayAnimWithSound(m_animWheel, m_sounds["wheel"]).onFinish += delegate(CompositionSequence finish) 
				{
					m_animWheel.Stop();
					m_zoneFindCable.Show();
				};
			}
			else
			{
				m_animWheel.Rewind();
				m_zoneFindCable.Show();
			}
		}, Cursor.Type.HandAnimated);

		AddTriggerTask(m_zoneTimDialog, task => 
		{
			m_zoneTimDialog.Hide();
			if (!task.complete)
			{
				// The 31.2 s movie uses subtitles; the voice starts in the callback passed to
				// PlayMovie and is stopped in onFinish.
				var movie = PlayMovie("18_dialog_tim", 31.2f, "18_dialog_tim.srt", delegate() 
				{ 
					PlayVoice(m_sounds["tim_dialog"]); 
				});
				movie.onFinish += delegate() 
				 {
					// This flag keeps the dialog from being offered again, and on later
					// validations it keeps the road zoom and chip shown.
					GameState.SetIfNot("18_road_dialog_tim_played");
					StopSound(m_sounds["tim_dialog"]); 
					m_animTimIdle.StopAndHide();
					m_zoneZoomRoad.Show();
					m_layerChip.Show();
				 };
			}
			else
			{
				// Restoring only hides Tim; the road zoom and chip come back through
				// ValidateLayers, which reads the dialog flag.
				m_animTimIdle.StopAndHide();
			}
		}, Cursor.Type.Zoom);

		AddFindToolTask("18_towing_cable", m_layerFindCable.gameObject, m_zoneFindCable);

		ValidateLayers();
	}

	protected override void OnFirstVisit()
	{
		base.OnFirstVisit();
		ShowTip("18_first_visit", true);
	}

	/// <summary>
	/// Zooms set flags this scene depends on, such as the cable applied at the post or the chip
	/// found on the road, so the layers are rebuilt whenever one closes.
	/// </summary>
	public override void OnZoomClose(ZoomScene zoom)
	{
		base.OnZoomClose(zoom);
		ValidateLayers();
	}

	void ValidateLayers()
	{		
		if (GameState.Has("18_zoom_post_cable_applied"))
		{
			m_layerCable.Show();
		}

		// Tim can only be talked to after being rescued at the cliff and before the dialog has
		// played.
		if (GameState.Has("19_cliff_tim_rescued") && !GameState.Has("18_road_dialog_tim_played"))
		{
			m_animTimIdle.ShowAndPlay();
			m_zoneTimDialog.Show();
		}

		// The chip shows with the road close-up until it is found; the block below hides it then.
		if (GameState.Has("18_road_dialog_tim_played"))
		{
			m_zoneZoomRoad.Show();
			m_layerChip.Show();
		}

		// Because this runs from OnZoomClose, closing the road close-up after taking the chip
		// starts the 13 s movie, and the level "09_stairway_green" loads when the movie finishes.
		if (GameState.Has("18_zoom_road_chip_found"))
		{
			m_layerChip.Hide();
			var movie = PlayMovie("09_load_green", 13f, delegate()
			{
				PlaySound(m_sounds["18_load_13"], false);
				PlaySound(m_sounds["10_load_green"], false);		
			});
			movie.onFinish += delegate() 
			{
				StopSound(m_sounds["18_load_13"]);
				StopSound(m_sounds["10_load_green"]);
				App.LoadLevel("09_stairway_green");
			};
		}

	}
}
