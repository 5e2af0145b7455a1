/*
 * Builds the green dreamworld location. Awake wires the portals and zoom links and hides the
 * optional layers and animations. ValidateLayers then rebuilds what is visible from GameState
 * flags. It runs on Start and again whenever a zoom closes, so progress made in the boat, sphere
 * or whirlpool zooms shows on return.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class Scene_08_dremworld_2_green : QuestScene 
{
	[SerializeField] private ActiveZone m_portal_09_stairs_green;
	[SerializeField] private ActiveZone m_portal_back;
	[SerializeField] private ActiveZone m_zoneZoomBoat;
	[SerializeField] private ActiveZone m_zoneZoomWhirpool;
	[SerializeField] private ActiveZone m_zoneZoomSphere;

	[SerializeField] private CompositionSequence m_rightBallIdle;
	[SerializeField] private CompositionSequence m_whirpoolIdle;
	[SerializeField] private CompositionSequence m_whirpoolStart;
	[SerializeField] private CompositionSequence m_whirpoolStop;
	[SerializeField] private CompositionElement m_chain;

	[SerializeField] private Sprite m_layerBoat;
	[SerializeField] private Sprite m_layerBoatTurned;
	[SerializeField] private Sprite m_layerFlowerLeft2;

	public override void Awake()
	{
		base.Awake();
		m_zoneZoomSphere.Show();
		GameState.Remove("08_zoom_sphere_disabled");
		CreateLevelLink(m_portal_back, "06_dreamworld_1", Cursor.Type.MoveDown);
		CreateLevelLink(m_portal_09_stairs_green, "09_stairway_green", Cursor.Type.MoveUp);
		CreateFSZoomLink(m_zoneZoomWhirpool, "08_zoom_whirpool");
		CreateZoomLink(m_zoneZoomBoat, "08_zoom_boat");
		CreateZoomLink(m_zoneZoomSphere, "08_zoom_sphere");
		m_zoneZoomWhirpool.Hide();
		m_layerBoatTurned.Hide();
		m_layerFlowerLeft2.Hide();
		m_rightBallIdle.StopAndHide();
		m_whirpoolIdle.StopAndHide();
		m_whirpoolStart.StopAndHide();
		m_whirpoolStop.StopAndHide();
	}

	public override void Start()
	{
		base.Start();
		PlayInternoise(m_sounds["internoise"]);
		ValidateLayers();
	}

	public override void OnZoomClose(ZoomScene zoom)
	{
		base.OnZoomClose(zoom);
        // The sphere zone is shown again before revalidating, so it can be reached after returning
        // from any zoom.
        m_zoneZoomSphere.Show();
        ValidateLayers();        
    }

	protected override void OnFirstVisit()
	{
		base.OnFirstVisit();
	}

	private void ValidateLayers()
    {
		if (GameState.Has("08_zoom_boat_ready"))
			{
				m_zoneZoomWhirpool.Show();
				m_layerBoatTurned.Show();
				m_layerBoat.Hide();
				m_chain.Hide();
		}

		// The alarm-clock-part flag from location 26 counts as an inserted sphere here, so the
		// whirlpool stays stopped even when no sphere flag is set.
		if (GameState.Has("08_zoom_sphere_inserted") || GameState.Has("26_zoom_cap_find_alarm_clock_part"))
		{
			PlayAnimWithSound(m_rightBallIdle, m_sounds["sphere_inserted"], true);

			// If the whirlpool is still cycling, it is swapped for its stop animation instead of
			// vanishing at once.
			if (m_whirpoolIdle.visible)
            {
				m_whirpoolIdle.StopAndHide();
				m_whirpoolStop.ShowAndPlay();
			}

			// Clearing this flag lets the start animation play again after the sphere is taken
			// out.
			GameState.Remove("08_dreamworld_anim_whirpool_start_played");
		}
		else
		{
			AudioSystem.StopSound(m_sounds["sphere_inserted"]);
			m_rightBallIdle.StopAndHide();

			// The start animation plays only while the flag is absent. Its onFinish hides it and
			// loops the idle cycle, and later validations go straight to the idle cycle.
			if (!GameState.Has("08_dreamworld_anim_whirpool_start_played"))
			{
				GameState.Set("08_dreamworld_anim_whirpool_start_played");
				PlayAnimWithSound(m_whirpoolStart, m_sounds["whirpool_start"], false).onFinish = (CompositionSequence a) =>
				{
					m_whirpoolStart.Hide();
					PlayAnimWithSound(m_whirpoolIdle, m_sounds["whirpool_cycle"], true);
				};
			}
			else
				PlayAnimWithSound(m_whirpoolIdle, m_sounds["whirpool_cycle"], true);
		}

		if (GameState.Has("09_zoom_flower_left_apply_growth_accelator"))
		{
			m_layerFlowerLeft2.Show();
		}
		
		// This runs after the branch above. When only the alarm-clock-part flag is set, the ball
		// animation started there is stopped and hidden here.
		if (GameState.Has("08_zoom_sphere_inserted"))
			m_rightBallIdle.ShowAndPlay();
		else
			m_rightBallIdle.StopAndHide();

		// On demo or survey builds, every validation after the cutscene has played sends the
		// player to the promo screen.
		if (GameState.Has("08_dreamworld_green_movie_played"))
		{
			if (App.DEMO || App.SURVEY)
				App.LoadLevel("promo_screen");
		}

		// The movie flag is set as part of this check, so the cutscene starts only when the pliers
		// flag exists and SetIfNot's result allows it. The voice starts from the movie callback
		// and stops in onFinish.
		if (GameState.Has("14_zoom_left_pliers_found") && GameState.SetIfNot("08_dreamworld_green_movie_played"))
		{
			Movie lMovie = PlayMovie("08_loc_cutscene_boat", 43.5f, "08_loc_cutscene_boat_voice.srt", () =>
			{
				PlayVoice(m_sounds["08_loc_cutscene_boat_voice"]);
			});

			lMovie.onFinish += () =>
			{
				StopVoice(m_sounds["08_loc_cutscene_boat_voice"]);

				if (App.DEMO || App.SURVEY)
					App.LoadLevel("promo_screen");
			};
		}
	}
}
