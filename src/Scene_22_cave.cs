/*
 * Sets up a cave location whose state advances through flags set in its zoom views: seno applied
 * at the fireplace, the fire burning, stones applied at the wall, the wall puzzle and the bones
 * zoom being disabled. Start hides every zone and layer that depends on progress, registers three
 * beholder eyes and calls ValidateLayers, which runs again after every zoom close. The fire tip
 * and the hole opening each have their own flag, so later calls show only the final state.
 */
using UnityEngine;
using System;

public class Scene_22_cave : QuestScene 
{
	[SerializeField]ActiveZone m_portal_21CaveStreet;
	[SerializeField]ActiveZone m_zoneZoomFireplace;
	[SerializeField]ActiveZone m_zoneZoomWall;
	[SerializeField]ActiveZone m_zoneZoomBones;
	[SerializeField]ActiveZone m_zoneZoomHole;

	[SerializeField]ActiveZone m_zoneTipFire;
	[SerializeField]ActiveZone m_zoneTipWindow;

	[SerializeField]Sprite m_layerPicture_1;
	[SerializeField]Sprite m_layerPicture_2;
	[SerializeField]Sprite m_layerPictureDark;
	[SerializeField]Sprite m_layerSeno;

	[SerializeField]CompositionSequence m_animLight;
	[SerializeField]CompositionSequence m_animDark;
	[SerializeField]CompositionSequence m_animOpenHole;
	
	[SerializeField] private CompositionSequence m_beholder1hide;
	[SerializeField] private CompositionSequence m_beholder1come;
	[SerializeField] private CompositionSequence m_beholder1idle;

	[SerializeField] private CompositionSequence m_beholder2hide;
	[SerializeField] private CompositionSequence m_beholder2come;
	[SerializeField] private CompositionSequence m_beholder2idle;

	[SerializeField] private CompositionSequence m_beholder3hide;
	[SerializeField] private CompositionSequence m_beholder3come;
	[SerializeField] private CompositionSequence m_beholder3idle;		

	[SerializeField] private ActiveZone m_zoneBeholder1hide;
	[SerializeField] private ActiveZone m_zoneBeholder1idle;

	[SerializeField] private ActiveZone m_zoneBeholder2hide;
	[SerializeField] private ActiveZone m_zoneBeholder2idle;

	[SerializeField] private ActiveZone m_zoneBeholder3hide;
	[SerializeField] private ActiveZone m_zoneBeholder3idle;

	public override void Awake()
	{
		base.Awake();

		CreateLevelLink(m_portal_21CaveStreet, "21_cave_street", Cursor.Type.MoveDown);
		// Only the hole uses a full-screen zoom link, with an explicit zoom cursor.
		CreateFSZoomLink(m_zoneZoomHole, "22_zoom_hole", Cursor.Type.Zoom);
		CreateZoomLink(m_zoneZoomFireplace, "22_zoom_fireplace");
		CreateZoomLink(m_zoneZoomWall, "22_zoom_wall");
		CreateZoomLink(m_zoneZoomBones, "22_zoom_bones");
	}

	public override void Start()
	{		
		base.Start();

		// Done after base.Start, so ValidateLayers below starts from all progress-dependent pieces
		// hidden.
		m_zoneZoomBones.Hide();
		m_zoneZoomHole.Hide();
		m_zoneZoomWall.Hide();
		m_zoneTipFire.Hide();
		m_zoneTipWindow.Hide();
		
		m_layerPicture_1.Hide();
		m_layerPicture_2.Hide();
		m_layerSeno.Hide();

		m_animLight.StopAndHide();
		m_animOpenHole.StopAndHide();

		ShowTipOnClick(m_zoneTipFire,"22_click_fireplace");
		ShowTipOnClick(m_zoneTipWindow,"22_closed_hole_click");

		Beholder.AddBeholderEye(name, 57, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);
		Beholder.AddBeholderEye(name, 58, m_zoneBeholder2hide, m_beholder2hide, m_beholder2come, m_zoneBeholder2idle, m_beholder2idle);
		Beholder.AddBeholderEye(name, 59, m_zoneBeholder3hide, m_beholder3hide, m_beholder3come, m_zoneBeholder3idle, m_beholder3idle);

		Beholder.SetLevelBeholdersCount(name,5);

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
		ShowTip("22_first_visit");
	}

	void ValidateLayers()
	{
		// The tip flag is touched only when the fire burns, because && skips SetIfNot otherwise.
		if(GameState.Has("22_cave_fire_burns") && GameState.SetIfNot("22_cave_rire_tip_showed"))
			ShowTip("22_after_fire_burning");

		// The seno layer appears once applied, but the fire block below hides it again.
		if(GameState.Has("22_zoom_fireplace_apply_seno"))
			m_layerSeno.Show();

		// Fire state: the dark animation gives way to the light one and the fire sound plays
		// looped. The hole animation is shown with Rewind(false), and the wall zoom and both tip
		// zones become available.
		if(GameState.Has("22_cave_fire_burns"))
		{
			m_layerSeno.Hide();
			m_animDark.StopAndHide();
			m_animLight.ShowAndPlay();
			m_animOpenHole.Show();
			m_animOpenHole.Rewind(false);
			m_layerPicture_1.Show();
			m_layerPictureDark.Hide();
			PlaySound(m_sounds["fire"],true);
			m_zoneTipFire.Show();
			
			
			m_zoneTipWindow.Show();

			m_zoneZoomWall.Show();

			// The bones zoom stays off once its disabled flag exists.
			if(GameState.Has("22_zoom_bones_disabled") == false)
			m_zoneZoomBones.Show();
		}

		// The window was opened earlier: Rewind(true) is used instead of replaying, and the hole
		// zoom replaces the wall zoom.
		if(GameState.Has("22_cave_window_opened"))
		{			
			m_animOpenHole.Rewind(true);			
			m_zoneZoomWall.Hide();			
			m_zoneTipWindow.Hide();
			m_zoneZoomHole.Show();
		}

		// Placed after the opened-window block, so the call that starts the animation skips that
		// block; later calls take it instead.
		if(GameState.Has("22_zoom_wall_puzzle_complete") && GameState.SetIfNot("22_cave_window_opened"))
		{
			m_zoneZoomWall.Hide();
			m_zoneTipWindow.Hide();
			PlayAnimWithSound(m_animOpenHole, m_sounds["open_hole"]).onFinish += (a)=>
				{					
					ShowTip("22_puzzle_complete");		

					m_zoneZoomHole.Show();
				};
		}

		// The second picture shows after the stones are applied; the last block hides both
		// pictures once the puzzle completes, so its place at the end lets it win.
		if(GameState.Has("22_zom_wall_apply_stones"))
			m_layerPicture_2.Show();

		if(GameState.Has("22_zoom_wall_puzzle_complete"))
		{
			m_layerPicture_1.Hide();		
			m_layerPicture_2.Hide();	
		}
	}
}
