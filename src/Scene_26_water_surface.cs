/*
 * Water-surface location reached from "23_Batiscaf" and returning to it. It hosts a diary page
 * trigger, one beholder eye and a zoom link to "26_zoom_cap". Once that zoom records the
 * alarm-clock part, ValidateLayers plays a cutscene and loads "08_zoom_whirpool".
 */
using System;

public class Scene_26_water_surface : QuestScene {


	[UnityEngine.SerializeField]
	Sprite m_layerPage;
	[UnityEngine.SerializeField]
    Sprite m_chip;

	[UnityEngine.SerializeField]
	ActiveZone m_zonePortalBack;
	[UnityEngine.SerializeField]
	ActiveZone m_zoneZoomCap;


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

	[UnityEngine.SerializeField]
	ActiveZone m_zoneFindPage;
	
	public override void Awake()
	{
		base.Awake ();
		
		m_returnLocationID = "23_Batiscaf";
		
		CreateLevelLink(m_zonePortalBack, "23_Batiscaf", Cursor.Type.MoveDown);
		CreateZoomLink(m_zoneZoomCap, "26_zoom_cap");
	}
	
	public override void Start()
	{
		base.Start ();
		
		PlaySound(m_sounds["internoce"], true);

		Beholder.AddBeholderEye
		(
			name, 72,
			m_zoneBeholder1hide, m_beholder1hide, m_beholder1come,
			m_zoneBeholder1idle, m_beholder1idle
		);
		
		// Two counts this eye plus the one Scvene_26_zoom_cap registers under "26_water_surface".
		Beholder.SetLevelBeholdersCount(name, 2);

		AddTriggerTask(m_zoneFindPage,
		               delegate(Task task) {
			
			m_zoneFindPage.Hide();
			
			// A fresh pick shows the chapter postcard and then flies the page to the diary. A
			// completed task only hides the page and marks the chapter found in the journal.
			if (!task.complete) {
				ShowPostCard("chapter_07", delegate() {
					FlyToDiary(m_layerPage, "chapter_07");
				});
			} else {
				m_layerPage.Hide();
				Profiles.current.journal.FindChapter("chapter_07");
			}
		},
		Cursor.Type.HandAnimated);
		
		ValidateLayers();
	}
	
	protected override void OnFirstVisit ()
	{
		base.OnFirstVisit ();
		ShowTip ("26_first_visit", true);
	}

	public override void OnZoomClose(ZoomScene zoom) {
		base.OnZoomClose (zoom);
		ValidateLayers();
	}

	public void ValidateLayers() {

		// Checked at Start and after each zoom closes, so the cutscene begins as soon as the cap
		// zoom returns with the part taken.
		if(GameState.Has("26_zoom_cap_find_alarm_clock_part")) {
			m_chip.Hide();
			
			Movie movie = PlayMovie("26_cutscene_load_08", 10f, delegate() {
				PlaySound(m_sounds["26_cutscene_load_08"], false);
			});
			
			// The sound started by the movie's callback is stopped before the level change.
			movie.onFinish += delegate () 
			{
				StopSound(m_sounds["26_cutscene_load_08"]);
				App.LoadLevel("08_zoom_whirpool");

			};
		}
	}






}
