/*
 * Keeps a stairway scene in step with flags set in the post zoom and the masks puzzle. The
 * m_zoneBenny trigger plays a movie once and afterwards shows the post zoom zone. ValidateLayers
 * runs after each zoom closes. It reads the sphere, masks-complete and stairs flags to show or
 * hide the masks portal, the swamp portal and the lit entrance, and to raise or lower the stairs.
 * The 09_stairs_up flag records the stairs position, so the raise or lower animation plays only
 * when that position changes.
 */
using UnityEngine;
using System;

public class Scene_09_stairway : QuestScene
{
	[SerializeField] private ActiveZone m_portalBack;
	[SerializeField] private ActiveZone m_portal_09_mg_masks;
	[SerializeField] private ActiveZone m_portal_10_swamp;

	[SerializeField] private ActiveZone m_zoneZoomPost;
	[SerializeField] private ActiveZone m_zoneBenny;
	[SerializeField] private ActiveZone m_zoneMissingStairs;
	[SerializeField] private ActiveZone m_zoneBeholderHide2;
	[SerializeField] private ActiveZone m_zoneBeholderIdle2;

	[SerializeField] private CompositionSequence m_leftBallIdle;
	[SerializeField] private CompositionSequence m_lightEnter;
	[SerializeField] private CompositionSequence m_stairsDown;
	[SerializeField] private CompositionSequence m_animDust;
	[SerializeField] private CompositionSequence m_animBenny;

	[SerializeField] private CompositionElement m_beholderHide2;
	[SerializeField] private CompositionElement m_beholderCome2;
	[SerializeField] private CompositionElement m_beholderIdle2;

    public override void Awake()
    {
        base.Awake();

		m_portal_10_swamp.Hide();
		m_portal_09_mg_masks.Hide();
		m_zoneZoomPost.Hide();
		m_zoneMissingStairs.Hide();
		m_zoneBeholderHide2.Hide();
		m_stairsDown.Stop();
		m_animDust.StopAndHide();

		GameState.Remove("09_zoom_post_disabled");
    }

	public override void Start ()
	{
		base.Start ();

		AudioSystem.PlayInternoise("08/08_internoise");

		Beholder.AddBeholderEye(name, 12, m_zoneBeholderHide2, m_beholderHide2, m_beholderCome2, m_zoneBeholderIdle2, m_beholderIdle2);
		Beholder.SetLevelBeholdersCount(name, 1);

        ShowTipOnClick(m_zoneMissingStairs, new string[]{"09_missing_stairs_click","09_missing_stairs_click1"});
		CreateLevelLink(m_portalBack, "08_dreamworld_2", Cursor.Type.MoveDown);

		CreateMGLink(m_portal_09_mg_masks, "09_mg_masks", Cursor.Type.MoveUp);
		CreateZoomLink(m_zoneZoomPost, "09_zoom_post");
		m_portal_10_swamp.cursor = Cursor.Type.MoveUp;
		m_portal_10_swamp.onMouseClick += click => {
			// The loading movie plays on the click that newly sets the flag. Later clicks load the
			// level at once.
			if (GameState.SetIfNot ("09_first_click")) {
				var movie = PlayMovie ("18_load", 20, () => {
					PlaySound (m_sounds ["09_load"]);
				});
				movie.onFinish += () => {
					StopSound (m_sounds ["09_load"]);
					App.LoadLevel ("18_road"); 
				};
			} else 
				App.LoadLevel("18_road");
		};

		// Both branches end in the same state. Only a trigger not already complete plays the
		// movie, and it applies that state when the movie finishes.
		AddTriggerTask (m_zoneBenny, task => {
			m_zoneBenny.Hide();
			m_zoneMissingStairs.Show();
			if(!task.complete) {
				var movie = PlayMovie("09_benny_sphere", 8, ()=>{
					PlaySound(m_sounds["09_benny_sphere"]);
				});
				movie.onFinish += ()=>{
					StopSound(m_sounds["09_benny_sphere"]);
					ShowTip("09_after_benny_ran_away");
					m_zoneZoomPost.Show();

					m_stairsDown.Rewind (true);
					m_animBenny.StopAndHide();
					m_leftBallIdle.StopAndHide ();
					m_lightEnter.StopAndHide ();
					m_zoneBeholderHide2.Show();
				};
			} else {
				m_zoneZoomPost.Show();

				m_stairsDown.Rewind (true);
				m_animBenny.StopAndHide();
				m_leftBallIdle.StopAndHide ();
				m_lightEnter.StopAndHide ();
				m_zoneBeholderHide2.Show();
				// The movie branch does not call ValidateLayers. It next runs when a zoom closes.
				ValidateLayers ();
			}
		}, Cursor.Type.HandAnimated);
	}

	public override void OnZoomClose (ZoomScene zoom)
	{
		base.OnZoomClose (zoom);

		// Shown again and rechecked after any zoom, because the post zoom can change the sphere
		// flags.
		m_zoneZoomPost.Show();
		ValidateLayers ();
	}

    void ValidateLayers() {
        if (GameState.Has("09_zoom_post_sphere_inserted")) {
        	PlayAnimWithSound (m_leftBallIdle, "08/08_sphere_inserted", true);
            m_portal_09_mg_masks.Show();
        }else{
			StopSound ("08/08_sphere_inserted");
			m_leftBallIdle.StopAndHide();
			m_portal_09_mg_masks.Hide();
		}

        // Checked after the sphere block, so a solved puzzle hides the masks portal even when a
        // sphere is inserted.
        if (GameState.Has("09_mg_masks_complete"))
		  {
				m_lightEnter.ShowAndPlay();
				m_portal_09_mg_masks.Hide();
			   m_portal_10_swamp.Show();
         }

		// Puts the stairs in their stored position before the transition checks below. A missing
		// flag counts as lowered.
		if (GameState.Has ("09_stairs_up") && (bool)GameState.Get ("09_stairs_up")) {
			m_stairsDown.Rewind (false);
			m_zoneMissingStairs.Hide ();
		}
		else {
			m_stairsDown.Rewind (true);
			m_zoneMissingStairs.Show();
		}

		// Lowers the stairs when the sphere was removed while they are up, or when no position is
		// stored. Storing false keeps this from replaying.
		if (GameState.Has ("09_zoom_post_sphere_false") && (bool)GameState.Get ("09_stairs_up", true)) {
			m_zoneMissingStairs.Show ();
			GameState.Set ("09_stairs_up", false);
			
			m_animDust.ShowAndPlay ();
			PlayAnimWithSound (m_stairsDown, m_sounds ["stairs_down"]);
			m_stairsDown.onFinish += a => {
			};
		}

		// Raises the stairs when a sphere is in and they are not up, by playing the lowering
		// sequence backwards. It then stores true.
		if (GameState.Has ("09_zoom_post_sphere_true") && !(bool)GameState.Get ("09_stairs_up", false)) {
			m_zoneMissingStairs.Hide ();
			PlaySound (m_sounds ["stairs_up"]);
			m_animDust.ShowAndPlay ();
			m_stairsDown.Rewind (true);
			m_stairsDown.PlayBackwards ();
			GameState.Set ("09_stairs_up", true);
			AddTimer(m_stairsDown.duration, timer=>{
			});
		}
    }
}
