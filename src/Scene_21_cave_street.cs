/*
 * Runs a street location whose progress is driven by flags set here and in two zoom views.
 * Clicking the Benny zone, a trigger task, reveals the stone zoom, the cave zone, the rag and the
 * beholder hide zones, and on first completion it plays a movie. The dig flag from the stone zoom
 * makes ValidateLayers play the stone fall and expose the tusk zoom. The cut flag from the tusk
 * zoom then swaps the tusk layers and shows the cave portal. ValidateLayers runs after Start and
 * after every zoom close, and each animated one-time step has its own flag, so later calls show
 * only the end state.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Scene_21_cave_street : QuestScene 
{
	[SerializeField]ActiveZone m_portal_20Landsleep;
	[SerializeField]ActiveZone m_portal_21Cave;
	[SerializeField]ActiveZone m_zoneZoomTusks;
	[SerializeField]ActiveZone m_zoneZoomStone;
	[SerializeField]ActiveZone m_zoneClickCave;
	[SerializeField]ActiveZone m_zoneFindRag;

	[SerializeField]ActiveZone m_zoneClickBenny;
	[SerializeField]ActiveZone m_zoneTipStone;

	[SerializeField]CompositionSequence m_animShowTrap;	
	[SerializeField]CompositionSequence m_animStoneFall;
	[SerializeField]CompositionSequence m_animBenny;
	[SerializeField]Sprite m_layerStone;
	[SerializeField]Sprite m_layerStoneShadow;
	[SerializeField]Sprite m_layerTusk;
	[SerializeField]Sprite m_layerCutTusk;
	[SerializeField]Sprite m_layerRag;

	[SerializeField] private CompositionSequence m_beholder1hide;
	[SerializeField] private CompositionSequence m_beholder1come;
	[SerializeField] private CompositionSequence m_beholder1idle;

	[SerializeField] private CompositionSequence m_beholder2hide;
	[SerializeField] private CompositionSequence m_beholder2come;
	[SerializeField] private CompositionSequence m_beholder2idle;

	[SerializeField] private CompositionElement m_beholder3hide;
	[SerializeField] private CompositionElement m_beholder3come;
	[SerializeField] private CompositionElement m_beholder3idle;

	[SerializeField] private ActiveZone m_zoneBeholder1hide;
	[SerializeField] private ActiveZone m_zoneBeholder1idle;

	[SerializeField] private ActiveZone m_zoneBeholder2hide;
	[SerializeField] private ActiveZone m_zoneBeholder2idle;

	[SerializeField] private ActiveZone m_zoneBeholder3hide;
	[SerializeField] private ActiveZone m_zoneBeholder3idle;

	public override void Awake()
	{
		base.Awake();

		// Everything beyond the Benny click starts hidden; the Benny trigger or ValidateLayers
		// reveals these pieces.
		m_portal_21Cave.Hide();
		m_zoneZoomTusks.Hide();
		m_zoneZoomStone.Hide();
		m_zoneClickCave.Hide();

		m_zoneBeholder1hide.Hide();
		m_zoneBeholder2hide.Hide();
		m_zoneBeholder3hide.Hide();

		// The fall animation is stopped and hidden until the stone-fallen flag exists; the trap
		// animation is only stopped, because each cave click plays it.
		m_animStoneFall.StopAndHide();
		m_animShowTrap.Stop();
		m_zoneClickCave.cursor = Cursor.Type.MoveUp;

		CreateLevelLink(m_portal_20Landsleep, "20_landsleep", Cursor.Type.MoveDown);
		CreateLevelLink(m_portal_21Cave, "22_cave",Cursor.Type.MoveUp);
		CreateZoomLink(m_zoneZoomTusks,"21_zoom_tusks");
		CreateZoomLink(m_zoneZoomStone,"21_zoom_stone");

		ShowTipOnClick(m_zoneTipStone,"21_left_stone_click");
	}

	public override void Start()
	{
		base.Start();

		Beholder.AddBeholderEye(name, 53, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);
		Beholder.AddBeholderEye(name, 54, m_zoneBeholder2hide, m_beholder2hide, m_beholder2come, m_zoneBeholder2idle, m_beholder2idle);
		Beholder.AddBeholderEye(name, 55, m_zoneBeholder3hide, m_beholder3hide, m_beholder3come, m_zoneBeholder3idle, m_beholder3idle);

		Beholder.SetLevelBeholdersCount(name,3);

		// Assigned with = rather than +=, so it replaces any earlier click handler on this zone.
		m_zoneClickCave.onMouseClick = OnCaveClick;

		AddTriggerTask(m_zoneClickBenny,(task)=>
		{
			m_zoneClickBenny.Hide();
			// The stone zoom stays hidden once its disabled flag is set.
			if (!GameState.Has("21_zoom_stone_disabled"))
				m_zoneZoomStone.Show();
			m_zoneClickCave.Show();
			m_zoneFindRag.Show();	
			m_zoneBeholder1hide.Show();
			m_zoneBeholder2hide.Show();
			m_zoneBeholder3hide.Show();			

			// Only a task that is not yet complete plays the movie; its finish handler stops the
			// sound, shows the follow-up tip and hides the Benny animation, which is hidden at
			// once otherwise.
			if(task.complete == false)
			{				
				var movie = PlayMovie("21_benny_go_away",10,()=>PlaySound(m_sounds["21_benny_go_away"]));
				movie.onFinish += ()=>
				{					
					StopSound(m_sounds["21_benny_go_away"]);
					ShowTip("21_after_benny_movie");
					m_animBenny.StopAndHide();
				};
			}
			else
				m_animBenny.StopAndHide();
		});

		AddFindToolTask("21_rag",m_layerRag.gameObject,m_zoneFindRag,(task)=>
		{
		});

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
		ShowTip("21_first_visit");
	}

	private void ValidateLayers()
	{
		// Settled state for a stone that fell earlier: Rewind is called on the fall animation
		// instead of playing it, and the cave click zone stays off.
		if(GameState.Has("21_cave_street_stone_fallen"))
		{
			m_layerStone.Hide();
			m_layerStoneShadow.Hide();
			m_animShowTrap.Hide();
			m_animStoneFall.Show();
			m_animStoneFall.Rewind();
			m_layerCutTusk.Hide();
			m_zoneClickCave.Hide();
		}

		// The tusk zoom is offered after the fall and until the tusks are cut.
		if(GameState.Has("21_cave_street_stone_fallen") && GameState.Has("21_zoom_tusks_cut") == false)
			m_zoneZoomTusks.Show();

		// SetIfNot is reached only once the dig flag exists. On that call the block above has
		// already been skipped, so the animation plays here, and every later call takes the block
		// above instead.
		if(GameState.Has("21_zoom_stone_digged") && GameState.SetIfNot("21_cave_street_stone_fallen"))
		{
			m_zoneClickCave.Hide();
			m_layerStone.Hide();
			m_layerStoneShadow.Hide();
			m_animShowTrap.Hide();
			// The tusk zoom appears only when the fall finishes, together with its tip.
			PlayAnimWithSound(m_animStoneFall, m_sounds["stone_fall"]).onFinish += (a)=>
				{
					ShowTip("21_after_stone_fell");
					m_zoneZoomTusks.Show();
				};
			m_layerCutTusk.Hide();
		}

		if(GameState.Has("21_zoom_tusks_cut") && GameState.SetIfNot("21_cut_tusk_tip_showed"))
			ShowTip("21_after_tusk_cut");

		// Once the tusks are cut, the tusk layers are swapped and the cave portal that Awake hid
		// is shown.
		if(GameState.Has("21_zoom_tusks_cut"))
		{			
			m_layerTusk.Hide();
			m_layerCutTusk.Show();
			m_portal_21Cave.Show();
		}
	}

	private void OnCaveClick(MouseResponder m)
	{
		// Hidden while the trap animation plays, so the zone can't be clicked again until the
		// finish handler shows it.
		m_zoneClickCave.Hide();
		PlayAnimWithSound(m_animShowTrap,m_sounds["show_trap"]).onFinish += (a)=>
				{
					var names = new List<string>();
					names.Add("21_click_trap");
					names.Add("21_click_trap_1");
					names.Add("21_click_trap_2");

					// The random index selects one of the trap tip names listed above.
					var randomName = Randomizer.Int(0,2);
					ShowTip(names[randomName]);
					m_zoneClickCave.Show();
				};
	}
}
