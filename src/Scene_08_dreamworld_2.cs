/*
 * Hub scene with links back, to the stairway and to three zooms. ValidateLayers rebuilds all
 * visuals from GameState flags. It runs on Start, after each zoom closes and on first visit. A
 * sphere in the post opens the path and the stairway portal. A sphere in the sphere zoom stops the
 * whirlpool, and without it the whirlpool animates and a vortex tip is clickable. Two beholder
 * eyes are registered in Start.
 */
using UnityEngine;

public class Scene_08_dreamworld_2 : QuestScene {

	[SerializeField] private ActiveZone m_portalBack;
	[SerializeField] private ActiveZone m_portal_09_Stairway;

	[SerializeField] private ActiveZone m_zoneZoomBoat;
	[SerializeField] private ActiveZone m_zoneZoomPost;
	[SerializeField] private ActiveZone m_zoneZoomSphere;
	[SerializeField] private ActiveZone m_zoneVortexTip;

	[SerializeField] private ActiveZone m_zoneBeholder1_hide;
	[SerializeField] private ActiveZone m_zoneBiholder1_idle;
	[SerializeField] private ActiveZone m_zoneBeholder2_hide;
	[SerializeField] private ActiveZone m_zoneBiholder2_idle;


	[SerializeField] private CompositionSequence m_leftBallIdle;
	[SerializeField] private CompositionSequence m_postIdle;
	[SerializeField] private CompositionSequence m_rightBallIdle;
	[SerializeField] private CompositionSequence m_pathOpening;
	[SerializeField] private CompositionSequence m_whirpoolIdle;
	[SerializeField] private CompositionSequence m_whirpoolStart;
	[SerializeField] private CompositionSequence m_whirpoolStop;

	[SerializeField] private CompositionElement m_gatesClosed;
	[SerializeField] private CompositionElement m_postOpened;
	[SerializeField] private CompositionElement m_stairsClosed;
	[SerializeField] private CompositionElement m_chain;

	[SerializeField] private CompositionElement m_biholder1_hide;
	[SerializeField] private CompositionElement m_beholder1_come;
	[SerializeField] private CompositionElement m_beholder1_idle;
	[SerializeField] private CompositionElement m_biholder2_hide;
	[SerializeField] private CompositionElement m_beholder2_come;
	[SerializeField] private CompositionElement m_beholder2_idle;

	public override void Awake () {
		base.Awake();

		// Hidden until ValidateLayers finds the post sphere inserted.
		m_portal_09_Stairway.Hide();

		m_pathOpening.Stop();
		m_leftBallIdle.StopAndHide();
		m_postIdle.StopAndHide();
		m_rightBallIdle.StopAndHide();
		m_whirpoolIdle.StopAndHide();
		m_whirpoolStart.StopAndHide();
        m_whirpoolStop.StopAndHide();

		// Both "_disabled" flags are cleared on every Awake of this scene.
		GameState.Remove("08_zoom_sphere_disabled");
		GameState.Remove("08_zoom_post_disabled");

		ShowTipOnClick(m_zoneVortexTip, new string[] { "08_vortex_click" });

		CreateLevelLink(m_portalBack, "06_dreamworld_1", Cursor.Type.MoveDown);
		CreateLevelLink(m_portal_09_Stairway, "09_stairway");

		CreateZoomLink(m_zoneZoomBoat, "08_zoom_boat");
		CreateZoomLink(m_zoneZoomPost, "08_zoom_post");
		CreateZoomLink(m_zoneZoomSphere, "08_zoom_sphere");
	}

	public override void Start () {
		base.Start();

		AudioSystem.PlayInternoise(m_sounds["internoise"]);
		Beholder.AddBeholderEye(name, 8, m_zoneBeholder1_hide, m_biholder1_hide, m_beholder1_come, m_zoneBiholder1_idle, m_beholder1_idle);
		Beholder.AddBeholderEye(name, 9, m_zoneBeholder2_hide, m_biholder2_hide, m_beholder2_come, m_zoneBiholder2_idle, m_beholder2_idle);
		// The level count is set to 3, although this scene registers two eyes.
		Beholder.SetLevelBeholdersCount(name, 3);

		ValidateLayers();
	}

	public override void OnZoomClose (ZoomScene zoom) {
		base.OnZoomClose(zoom);

		// Each tip is guarded by its own SetIfNot flag. The insert tip depends on the sphere being
		// present, and the take tip depends on it being absent.
		if (GameState.Has("08_zoom_sphere_inserted")) {
			if (GameState.SetIfNot("08_inserted_sphere_first_time")) {
				ShowTip("08_insert_sphere_first", true);
			}
		} else {
			if (GameState.SetIfNot("08_took_sphere_first_time")) {
				ShowTip("08_take_sphere_first", true);
			}
		}

		if (GameState.Has("08_zoom_post_sphere_inserted") && GameState.SetIfNot("08_zoom_post_insert_sphere_first_time")) {
			ShowTip("08_zoom_post_sphere_inserted", true);
		}

		// Zoom zones are shown again after every zoom closes, then visuals are resynced with any
		// flags the zoom changed.
		m_zoneZoomSphere.Show();
		m_zoneZoomPost.Show();
		ValidateLayers();

	}

	protected override void OnFirstVisit () {
		base.OnFirstVisit();
		ShowTip("08_first_visit", true);
		
		// On first visit the sphere counts as inserted, so the whirlpool branch in ValidateLayers
		// does not run at the start.
		GameState.Set("08_zoom_sphere_inserted", 1f);
		ValidateLayers();

	}
	
	private void ValidateLayers () {
		if (GameState.Has("08_zoom_post_sphere_inserted")) {
			m_portal_09_Stairway.Show();
			// The opening animation plays with sound only when "08_path_opened" is newly set;
			// later calls rewind it instead of replaying it.
			if (GameState.SetIfNot("08_path_opened")) {
				PlayAnimWithSound(m_pathOpening, m_sounds["path_opening"]);
			} else {
				m_pathOpening.Rewind(false);
				m_pathOpening.Rewind(true);
			}
			m_postIdle.ShowAndPlay();
			m_postOpened.Hide();
		} else {
			m_portal_09_Stairway.Hide();
			// Removing "08_path_opened" lets the opening animation play again if the sphere is put
			// back.
			GameState.Remove("08_path_opened");
			m_postIdle.StopAndHide();
			m_postOpened.Show();
			// Reversed only when visible, so an opening that never played is not run backwards.
			if (m_pathOpening.visible) {
				m_pathOpening.PlayBackwards();
			}
		}

		if (GameState.Has("08_zoom_sphere_inserted")) {
			m_zoneVortexTip.Hide();
			PlayAnimWithSound(m_rightBallIdle, m_sounds["sphere_inserted"], true);
			if (m_whirpoolIdle.visible) {
				// The loop sound fades over 0.5 seconds and the stop animation plays, but only if
				// the idle loop was showing.
				PlaySound(m_sounds["whirpool_cycle"]).FadeOut(0.5f);

				m_whirpoolIdle.StopAndHide();
				m_whirpoolStop.ShowAndPlay();
			}
			// Clearing this flag makes the next sphere removal play the whirlpool start animation
			// again.
			GameState.Remove("08_dreamworld_anim_whirpool_start_played");
		} else {
			m_zoneVortexTip.Show();
			AudioSystem.StopSound(m_sounds["sphere_inserted"]);
			m_rightBallIdle.StopAndHide();
			// First call without the sphere: the start animation plays, then its onFinish hides it
			// and loops the idle. Later calls while the flag is still set go straight to the idle
			// loop.
			if (!GameState.Has("08_dreamworld_anim_whirpool_start_played")) {
				GameState.Set("08_dreamworld_anim_whirpool_start_played");

				PlayAnimWithSound(m_whirpoolStart, m_sounds["whirpool_start"])
					.onFinish = (a) =>
				{
					m_whirpoolStart.Hide();

					PlayAnimWithSound(m_whirpoolIdle, m_sounds["whirpool_cycle"], true);
				};
			} else {
				PlayAnimWithSound(m_whirpoolIdle, m_sounds["whirpool_cycle"], true);
			}

		}

		// The stairs show or hide with a stairway-scene flag, while the gates and chain are only
		// ever hidden here. The chain is hidden once the boat zoom sets "08_zoom_boat_ready".
		if (GameState.Has("09_zoom_post_sphere_inserted")) {
			m_stairsClosed.Hide();
		} else {
			m_stairsClosed.Show();
		}

		if (GameState.Has("09_mg_masks_complete")) {
			m_gatesClosed.Hide();
		}

		if (GameState.Has("08_zoom_boat_ready")) {
			m_chain.Hide();
		}
	}
}
