/*
 * Drives the green stairs location, with a link back, a zoom into the fruit, three beholder eyes
 * (119 to 121) and three find-tool tasks. The fruit sprite changes in stages. The three
 * later-stage fruit layers are hidden in Awake. After that they are only revealed: by the mirror
 * find callback for the right fruit, and by ValidateLayers for the left fruit. ValidateLayers
 * reads the flags that the fruit zoom writes. It runs at the end of Start and again whenever a
 * zoom closes, so the left fruit catches up as soon as the player returns from the zoom.
 */
using System;
using UnityEngine;

public class Scene_103_stairs_green : QuestScene {
	[SerializeField] private Sprite m_layerLian;
	[SerializeField] private Sprite m_layerMirror;
	[SerializeField] private Sprite m_layerFruitLeft1;
	[SerializeField] private Sprite m_layerFruitLeft2;
	[SerializeField] private Sprite m_layerFruitLeft3;
	[SerializeField] private Sprite m_layerFruitRight2;
	[SerializeField] private Sprite m_layerFunnel;
	[SerializeField] private Sprite m_com1;
	[SerializeField] private Sprite m_com2;
	[SerializeField] private Sprite m_com3;

	[SerializeField] private Sprite m_hide1;
	[SerializeField] private Sprite m_hide2;
	[SerializeField] private Sprite m_hide3;
	[SerializeField] private Sprite m_idle1;
	[SerializeField] private Sprite m_idle2;
	[SerializeField] private Sprite m_idle3;

	[SerializeField] private ActiveZone m_portalBak;
	[SerializeField] private ActiveZone m_zoneFindMirror;
	[SerializeField] private ActiveZone m_zoneFindLian;
	[SerializeField] private ActiveZone m_zoomFruit;
	[SerializeField] private ActiveZone m_zoneFindFunnel;
	[SerializeField] private ActiveZone m_zoneStairsTip;

	[SerializeField] private ActiveZone m_zoneHide1;
	[SerializeField] private ActiveZone m_zoneHide2;
	[SerializeField] private ActiveZone m_zoneHide3;
	[SerializeField] private ActiveZone m_zoneIdle1;
	[SerializeField] private ActiveZone m_zoneIdle2;
	[SerializeField] private ActiveZone m_zoneIdle3;

	public override void Awake() {
		base.Awake();
		// The back portal shows a move-down cursor and leads to 102_dreamworld_green.
		CreateLevelLink(m_portalBak, "102_dreamworld_green", Cursor.Type.MoveDown);
		CreateZoomLink(m_zoomFruit, "103_zoom_fruit");
		// These layers start hidden, and later code only shows them. Left1 is not hidden here, so
		// it stays visible until the knife flag is set.
		m_layerFruitRight2.Hide();
		m_layerFruitLeft2.Hide();
		m_layerFruitLeft3.Hide();
	}

	public override void Start() {
		base.Start();
		Beholder.AddBeholderEye(name, 119, m_zoneHide1, m_hide1, m_com1, m_zoneIdle1, m_idle1);
		Beholder.AddBeholderEye(name, 120, m_zoneHide2, m_hide2, m_com2, m_zoneIdle2, m_idle2);
		Beholder.AddBeholderEye(name, 121, m_zoneHide3, m_hide3, m_com3, m_zoneIdle3, m_idle3);
		// The count of 3 matches the three AddBeholderEye calls above and must change with them.
		Beholder.SetLevelBeholdersCount(name, 3);
		ShowTipOnClick(m_zoneStairsTip, "103_staris_green_stairs_click");
		AddFindToolTask("103_lian", m_layerLian.gameObject, m_zoneFindLian);
		AddFindToolTask("108_funnel", m_layerFunnel.gameObject, m_zoneFindFunnel);
		// Finding this mirror shows a tip and reveals the second right-hand fruit layer.
		AddFindToolTask("103_mirror_1", m_layerMirror.gameObject, m_zoneFindMirror, task => {
			ShowTip("103_stairs_green_right_click", true);
			m_layerFruitRight2.Show();
		});
		// ValidateLayers runs last, after all tasks are registered, so saved flags are applied to
		// the left fruit on entry.
		ValidateLayers();
	}

	/// <summary>
	/// The fruit zoom sets 103_apply_knife and 103_find_mirror, so the layers are checked again
	/// whenever a zoom closes.
	/// </summary>
	public override void OnZoomClose(ZoomScene zoom) {
		base.OnZoomClose(zoom);
		ValidateLayers();
	}

	/// <summary>
	/// The two checks run in order, moving the left fruit from stage 1 to 2 to 3. With both flags
	/// set, Left1 is hidden, then Left2 is shown and hidden again, and finally Left3 is shown.
	/// Swapping the blocks would leave Left2 visible.
	/// </summary>
	private void ValidateLayers() {
		if (GameState.Has("103_apply_knife")) {
			m_layerFruitLeft1.Hide();
			m_layerFruitLeft2.Show();
		}

		if (GameState.Has("103_find_mirror")) {
			m_layerFruitLeft2.Hide();
			m_layerFruitLeft3.Show();
		}
	}
}
