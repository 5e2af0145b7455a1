/*
 * Sets up a stairway scene with a beholder eye, a back link and two flower zooms, and counts the
 * first visit toward an achievement part. The left flower layer starts hidden. ValidateLayers
 * shows it once the growth accelerator flag is set, checking at start and again after each zoom
 * closes.
 */
using UnityEngine;
using System;

public class Scene_09_stairway_green : QuestScene
{
	[SerializeField] private ActiveZone m_portal_back;

	[SerializeField] private ActiveZone m_zoneZoomFlowerLeft;
	[SerializeField] private ActiveZone m_zoneZoomFlowerRight;
	[SerializeField] private ActiveZone m_zoneStairTip;
	[SerializeField] private ActiveZone m_zoneBeholderHide;
	[SerializeField] private ActiveZone m_zoneBeholderIdle;

	[SerializeField] private CompositionElement m_beholderHide;
	[SerializeField] private CompositionElement m_beholderCome;
	[SerializeField] private CompositionElement m_beholderIdle;

	[SerializeField] private Sprite m_layerFlowerLeft;

    public override void Awake()
    {
        base.Awake();
		ShowTipOnClick(m_zoneStairTip, new string[]{"09_stairs_click"});
		m_layerFlowerLeft.Hide();
    }

	public override void Start ()
	{
		base.Start ();

		Beholder.AddBeholderEye(name, 12, m_zoneBeholderHide, m_beholderHide, m_beholderCome, m_zoneBeholderIdle, m_beholderIdle);
		Beholder.SetLevelBeholdersCount(name, 1);

		// The achievement part is found only on the call where SetIfNot newly sets this name-based
		// flag.
		if(GameState.SetIfNot ( name + "first_visit"))
			AchievementsScreen.FindNewAchievementPart(6);
		
		CreateLevelLink(m_portal_back, "08_dreamworld_2_green",Cursor.Type.MoveDown);

		CreateZoomLink(m_zoneZoomFlowerLeft, "09_zoom_flower_left");
		CreateZoomLink(m_zoneZoomFlowerRight, "09_zoom_flower_right");

		ValidateLayers();
	}

	public override void OnZoomClose (ZoomScene zoom)
	{
		base.OnZoomClose (zoom);
		ValidateLayers ();
	}

	private void ValidateLayers() {
		if (GameState.Has ("09_zoom_flower_left_apply_growth_accelator"))
			m_layerFlowerLeft.Show ();
	}
}
