/*
 * Runs the dump location, where a sandman dialogue, a click on Benny and an opened book unlock
 * zones one after another. Awake creates the zoom and level links, then hides every story element
 * so that only the base idle animation shows. Start registers the beholder eyes and three click
 * tasks that form a chain: sandman dialogue, then the Drema cutscene, then the book and box zooms.
 * Zooms and other scenes share progress only through GameState flags. ValidateLayers reads those
 * flags at the end of Start and again after every zoom closes, so the scene matches progress made
 * elsewhere.
 */
using System;
using UnityEngine;

public class Scene_27_dump : QuestScene
{
	[SerializeField] CompositionSequence m_animBookOpen;
	[SerializeField] CompositionSequence m_animIdle;
	[SerializeField] CompositionSequence m_animIdleGreen;
	[SerializeField] CompositionSequence m_animIdleGreenLeft;
	[SerializeField] CompositionSequence m_animIdleGreenRight;

	[SerializeField] CompositionSequence m_animBenny;
	[SerializeField] CompositionSequence m_animSandman;

	/// <summary>
	/// These arrays are pools for PlayRandomAnimation. Every entry is stopped and hidden in Awake,
	/// and only the left pool is ever started, in ValidateLayers.
	/// </summary>
	[SerializeField] CompositionSequence[] m_animRandomLeft;
	[SerializeField] CompositionSequence[] m_animRandomRight;

	[SerializeField] Sprite m_layerBook;
	[SerializeField] Sprite m_layerLeftGreen;
	[SerializeField] Sprite m_layerRightGreen;
	[SerializeField] Sprite m_layerRightBanannn;
	[SerializeField] Sprite m_layerIce;

	[SerializeField] ActiveZone m_portalChildhoodHome;
	[SerializeField] ActiveZone m_portalEntrance;
	[SerializeField] ActiveZone m_portalZoomWirpool;

	[SerializeField] ActiveZone m_zoneZoomBook;
	[SerializeField] ActiveZone m_portalZoomFridge;
	[SerializeField] ActiveZone m_zoneClickDrema;
	[SerializeField] ActiveZone m_zoneClickSandman;
	[SerializeField] ActiveZone m_zoneZoomBox;

	/// <summary>
	/// Each beholder number has a hide, a come and an idle sequence, plus a hide zone and an idle
	/// zone. All five are passed together to Beholder.AddBeholderEye in Start.
	/// </summary>
	[SerializeField] CompositionSequence m_beholder1hide;
	[SerializeField] CompositionSequence m_beholder1come;
	[SerializeField] CompositionSequence m_beholder1idle;
	[SerializeField] CompositionSequence m_beholder2hide;
	[SerializeField] CompositionSequence m_beholder2come;
	[SerializeField] CompositionSequence m_beholder2idle;
	[SerializeField] CompositionSequence m_beholder3hide;
	[SerializeField] CompositionSequence m_beholder3come;
	[SerializeField] CompositionSequence m_beholder3idle;
	[SerializeField] CompositionSequence m_beholder4hide;
	[SerializeField] CompositionSequence m_beholder4come;
	[SerializeField] CompositionSequence m_beholder4idle;

	[SerializeField] ActiveZone m_zoneBeholder1hide;
	[SerializeField] ActiveZone m_zoneBeholder1idle;
	[SerializeField] ActiveZone m_zoneBeholder2hide;
	[SerializeField] ActiveZone m_zoneBeholder2idle;
	[SerializeField] ActiveZone m_zoneBeholder3hide;
	[SerializeField] ActiveZone m_zoneBeholder3idle;
	[SerializeField] ActiveZone m_zoneBeholder4hide;
	[SerializeField] ActiveZone m_zoneBeholder4idle;

	override public void Awake()
	{
		base.Awake();
		CreateZoomLink(m_zoneZoomBook, "27_zoom_book");
		CreateLevelLink(m_portalZoomWirpool, "08_zoom_whirpool", Cursor.Type.MoveDown);
		CreateLevelLink(m_portalEntrance, "28_entrance");
		CreateZoomLink(m_portalZoomFridge, "27_zoom_fridge");
		CreateZoomLink(m_zoneZoomBox, "27_zoom_box");

		foreach (var item in m_animRandomLeft)
		{
			item.StopAndHide();
		}
		foreach (var item in m_animRandomRight)
		{
			item.StopAndHide();
		}
		// Only the base idle animation plays at load. The book, Benny and green variants wait for
		// flags checked in ValidateLayers or for tasks set up in Start.
		m_animIdle.ShowAndPlay();
		m_animBenny.StopAndHide();
		m_animBookOpen.StopAndHide();
		m_animIdleGreen.StopAndHide();
		m_animIdleGreenLeft.StopAndHide();
		m_animIdleGreenRight.StopAndHide();
		m_layerBook.Hide();
		m_layerLeftGreen.Hide();
		m_layerRightGreen.Hide();
		// Zones the story unlocks start hidden. The entrance portal appears after the sandman
		// dialogue, the book and box zooms after the Drema cutscene, and the childhood home portal
		// once the book is open.
		m_zoneZoomBook.Hide();
		m_zoneClickDrema.Hide();
		m_portalChildhoodHome.Hide();
		m_portalEntrance.Hide();
		m_zoneZoomBox.Hide();
	}

	override public void Start()
	{
		base.Start();
		Beholder.AddBeholderEye(name, UserProfile.BeholderRoom.m_27_01_dump_1, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);
		Beholder.AddBeholderEye(name, UserProfile.BeholderRoom.m_27_02_dump_2, m_zoneBeholder2hide, m_beholder2hide, m_beholder2come, m_zoneBeholder2idle, m_beholder2idle);
		Beholder.AddBeholderEye(name, UserProfile.BeholderRoom.m_27_03_dump_3, m_zoneBeholder3hide, m_beholder3hide, m_beholder3come, m_zoneBeholder3idle, m_beholder3idle);
		Beholder.AddBeholderEye(name, UserProfile.BeholderRoom.m_27_04_dump_4, m_zoneBeholder4hide, m_beholder4hide, m_beholder4come, m_zoneBeholder4idle, m_beholder4idle);
		// Four eyes are added here, but the count is set to five. The fridge zoom adds one more
		// eye under the room name "27_dump".
		Beholder.SetLevelBeholdersCount(name, 5);

		AddTriggerTask(m_zoneClickSandman, (task) =>
		{
			// The flag is set before the movie plays. That lets ValidateLayers bring back Benny
			// and the Drema zone on a later load, as long as Benny was not clicked.
			GameState.Set("27_dialogue_movie_played");
			m_zoneClickSandman.Hide();
			// When the task is already complete, the dialogue is skipped and only the portal and
			// sandman state are applied. Benny is then left to ValidateLayers.
			if (task.complete == false)
				PlayMovie("27_dialogue_sandman", 24.0f, "27_dialogue_sandman.srt", () =>
				 {
					 PlayVoice(m_sounds["27_dialogue_sandman"]);
				 }).onFinish += () =>
				 {
					 StopVoice(m_sounds["27_dialogue_sandman"]);
					 ShowTip("27_after_movie", true);
					 m_portalEntrance.Show();
					 m_animSandman.StopAndHide();
					 PlayAnimWithSound(m_animBenny, m_sounds["benny_idle"], true);
					 m_zoneClickDrema.Show();
				 };
			else
			{
				m_portalEntrance.Show();
				m_animSandman.StopAndHide();
			}
		},
		Cursor.Type.Zoom);
		// This zone has no level link. The load of "29_childhood_home" happens only when the
		// cutscene finishes, and nothing runs when the task is already complete.
		AddTriggerTask(m_portalChildhoodHome, (task) =>
		{
			if (task.complete == false)
				PlayMovie("27_cutscene_load_30", 10.0f, () =>
				{
					PlaySound(m_sounds["27_cutscene_load_30"], false);
				}).onFinish += () =>
				{
					StopSound(m_sounds["27_cutscene_load_30"]);
					App.LoadLevel("29_childhood_home");
				};
		}, Cursor.Type.MoveLeftUp);
		AddTriggerTask(m_zoneClickDrema, (task) =>
		{
			m_zoneClickDrema.Hide();
			// Setting this flag stops ValidateLayers from showing Benny and the Drema zone again.
			GameState.Set("27_benny_clicked");
			if (task.complete == false)
				PlayMovie("27_cutscene_drema_portal", 17.0f, () =>
				{
					PlaySound(m_sounds["27_cutscene_drema_portal"], false);
				}).onFinish += () =>
				{
					StopSound(m_sounds["27_cutscene_drema_portal"]);
					m_animBenny.Hide();
					m_zoneZoomBox.Show();
					m_zoneZoomBook.Show();
					m_layerBook.Show();
					m_animBookOpen.Show();
				};
			else
			{
				m_animBenny.Hide();
				// Unlike the first-run path, this path shows the box zoom only while
				// "27_zoom_box_disabled" is absent.
				if (!GameState.Has("27_zoom_box_disabled"))
					m_zoneZoomBox.Show();
				m_zoneZoomBook.Show();
				m_layerBook.Show();
				m_animBookOpen.Show();
			}
		});
		// This runs after the tasks are registered, so the flags restored here override the
		// defaults set in Awake.
		ValidateLayers();
	}

	override public void OnZoomClose(ZoomScene zoom)
	{
		base.OnZoomClose(zoom);
		// Zooms set flags that this scene reads, such as the axe being applied or the book being
		// opened, so the layers are checked again each time a zoom closes.
		ValidateLayers();
	}

	void ValidateLayers()
	{
		// The fridge zoom sets this flag when the ice axe is applied.
		if (GameState.Has("27_zoom_fridge_axe_applied"))
		{
			m_layerIce.Hide();
		}
		if (GameState.Has("27_dialogue_movie_played") && GameState.Has("27_benny_clicked") == false)
		{
			PlayAnimWithSound(m_animBenny, m_sounds["benny_idle"], true);
			m_zoneClickDrema.Show();
		}
		if (GameState.Has("27_zoom_book_open"))
		{
			// The opening animation plays with its sound only in the branch where SetIfNot reports
			// it set "27_dump_book_open". In the other branch the animation is rewound and stopped
			// instead of replayed.
			if (GameState.SetIfNot("27_dump_book_open"))
				PlayAnimWithSound(m_animBookOpen, m_sounds["book_open"]).onFinish += (a) =>
				{
					m_animBookOpen.Stop();
				};
			else
			{
				m_animBookOpen.Rewind(true);
				m_animBookOpen.Stop();
			}

			// The book zoom gives way to the portal to the childhood home.
			m_zoneZoomBook.Hide();
			m_portalChildhoodHome.Show();
		}
		// This block must stay after the book block. It hides the book zoom and the childhood
		// portal again, even when the block above just showed them, and it rewinds the book
		// animation with false.
		if (GameState.Has("32_dialog_movie_played"))
		{
			m_zoneZoomBook.Hide();
			m_portalChildhoodHome.Hide();
			m_animBookOpen.Rewind(false);
			m_layerRightGreen.Show();
			m_layerRightBanannn.Hide();
			m_layerLeftGreen.Show();
			m_animIdleGreen.ShowAndPlay();
			m_animIdleGreenLeft.ShowAndPlay();
			PlayRandomAnimation(10.0f, 20.0f, m_animRandomLeft);
		}
	}
}
