/*
 * The entrance scene links back to the dump, to the trash zoom and to the barrel minigame. A link
 * to "36_se_final" is created hidden. validateLayers runs at the end of Start and on every zoom
 * close, and it turns flags and tools gained elsewhere into visible layers. For example, finishing
 * the minigame swaps the door zoom for the final link.
 */
using System;
using UnityEngine;

public class Scene_28_Entrance : QuestScene
{
	[SerializeField] Sprite m_layerDiary;
	[SerializeField] Sprite m_layerFlippers_1;
	[SerializeField] Sprite m_layerFlippers_2;
	[SerializeField] GameContainer m_layerDor;
	[SerializeField] GameContainer m_layerMedalen;
	[SerializeField] Sprite m_layerLeft;
	[SerializeField] Sprite m_layerRight;

	[SerializeField] ActiveZone m_zoneZoomDor;
	[SerializeField] ActiveZone m_zoneZoomTrash;
	[SerializeField] ActiveZone m_zonePortalBack;
	[SerializeField] ActiveZone m_zoneLevelLink;

	[SerializeField] CompositionSequence m_beholder1hide;
	[SerializeField] CompositionSequence m_beholder1come;
	[SerializeField] CompositionSequence m_beholder1idle;
	[SerializeField] CompositionElement m_beholder3hide;
	[SerializeField] CompositionElement m_beholder3come;
	[SerializeField] CompositionElement m_beholder3idle;
	[SerializeField] ActiveZone m_zoneBeholder1hide;
	[SerializeField] ActiveZone m_zoneBeholder1idle;
	[SerializeField] ActiveZone m_zoneBeholder3hide;
	[SerializeField] ActiveZone m_zoneBeholder3idle;

	override public void Awake()
	{
		base.Awake();
		m_layerFlippers_2.Hide();
		m_layerMedalen.Hide();
		// The final link is created below but stays hidden until validateLayers sees
		// "28_mg_complite".
		m_zoneLevelLink.Hide();
		CreateLevelLink(m_zonePortalBack, "27_dump", Cursor.Type.MoveDown);
		CreateZoomLink(m_zoneZoomTrash, "28_zoom_tresh");
		CreateMGLink(m_zoneZoomDor, "28_mg_barrel", Cursor.Type.Zoom);
		CreateLevelLink(m_zoneLevelLink, "36_se_final", Cursor.Type.MoveUp);
	}

	override public void Start()
	{
		base.Start();
		Beholder.AddBeholderEye(name, UserProfile.BeholderRoom.m_28_01_entrance, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);
		// The third eye's parts are CompositionElement fields cast to Sprite, while the first eye
		// uses CompositionSequence fields.
		Beholder.AddBeholderEye(name, UserProfile.BeholderRoom.m_28_03_entrance_top, m_zoneBeholder3hide, (Sprite)m_beholder3hide, (Sprite)m_beholder3come, m_zoneBeholder3idle, (Sprite)m_beholder3idle);
		// The count of two matches the two eyes added here.
		Beholder.SetLevelBeholdersCount(name, 2);
		validateLayers();
	}

	override public void OnZoomClose(ZoomScene zoom)
	{
		base.OnZoomClose(zoom);
		validateLayers();
	}

	void validateLayers()
	{
		if (GameState.Has("28_diary_page_find"))
		{
			m_layerDiary.Hide();
		}
		// Applying the shoe in the trash zoom swaps the first flippers layer for the second.
		if (GameState.Has("28_shoe_apply"))
		{
			m_layerFlippers_1.Hide();
			m_layerFlippers_2.Show();
		}
		// This check runs after the shoe check, so once the flippers tool is held, the second
		// layer is hidden even though the block above showed it.
		if (Tools.Have("28_flippers"))
		{
			m_layerFlippers_2.Hide();
		}
		if (GameState.Has("28_apply_medalion"))
		{
			m_layerDor.Hide();
		}
		// Once the minigame is done, the door zoom gives way to the level link, and both side
		// layers are hidden.
		if (GameState.Has("28_mg_complite"))
		{
			m_zoneZoomDor.Hide();
			m_zoneLevelLink.Show();
			m_layerLeft.Hide();
			m_layerRight.Hide();
		}
	}
}
