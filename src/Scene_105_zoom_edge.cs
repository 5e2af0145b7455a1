/*
 * Handles the edge zoom, where tools are applied in a fixed order. The oarlock goes in first,
 * which reveals the zone for the lian. Applying the lian then closes the zoom. Each step sets a
 * GameState flag that the entrance scene reads to show the matching layers and the spiders portal.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Scene_105_zoom_edge : ZoomSceneWide {
	[SerializeField] private Sprite m_layerLian;
	[SerializeField] private Sprite m_layerOarlock;
	[SerializeField] private ActiveZone m_zoneApplyOarlock;
	[SerializeField] private ActiveZone m_zoneLian;
	[SerializeField] private ActiveZone m_zoneHoleTip;

	public override void Awake() {
		base.Awake();
		// The lian zone starts hidden, so the lian cannot be applied before the oarlock.
		m_layerLian.Hide();
		m_layerOarlock.Hide();
		m_zoneLian.Hide();
	}

	public override void Start() {
		base.Start();
		ShowTipOnClick(m_zoneHoleTip, "105_zoom_edge_pit_click_1", "105_zoom_edge_pit_click_2", "105_zoom_edge_pit_click_3");
		ShowTipOnClick(m_zoneApplyOarlock, "105_zoom_edge_hole_click_1", "105_zoom_edge_hole_click_2");
		// Both branches set the flag, show the oarlock and open the lian zone. Only the branch
		// where task.complete is false plays the sound and shows the tip.
		AddApplyToolTask("102_oarlock", m_zoneApplyOarlock, task => {
			m_zoneApplyOarlock.Hide();
			GameState.SetIfNot("105_apply_oarlock");
			if (!task.complete) {
				PlaySound(m_sounds["apply_oarlock"], false);
				ShowTip("105_zoom_edge_after_apply_oarlock", false);
				m_layerOarlock.Show();
				m_zoneLian.Show();
			}
			else {
				m_layerOarlock.Show();
				m_zoneLian.Show();
			}
		});
		ShowTipOnClick(m_zoneLian, "not_tip");
		// The flag is set and the zoom closes in both branches, whether or not the sound and tip
		// play.
		AddApplyToolTask("103_lian", m_zoneLian, task => {
			m_zoneLian.Hide();
			GameState.SetIfNot("105_apply_lian");
			if (!task.complete) {
				PlaySound(m_sounds["apply_lian"], false);
				ShowTip("105_zoom_edge_after_apply_lian", false);
				m_layerLian.Show();
			}
			else {
				m_layerLian.Show();
			}

			DisableAt(ZoomDisablingTime);
		});
	}
}
