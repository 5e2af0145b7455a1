/*
 * Drives the green entrance. It has a back link, a link to 106_spiders, an edge zoom, beholder
 * eyes 125 to 127, and a torch that turns into a burning torch. The first visit shows a tip and
 * plays a cutscene with its own sound. The spiders portal, oarlock layer and lian layer start
 * hidden in Start. ValidateLayers then reveals them from flags set in the edge zoom, both on entry
 * and after each zoom closes.
 */
using System;
using UnityEngine;

public class scene_105_entrance_green : QuestScene {
	[SerializeField] private CompositionSequence m_animTorch;
	[SerializeField] private ActiveZone m_portalForwardSpiders;
	[SerializeField] private ActiveZone m_portalBack;
	[SerializeField] private ActiveZone m_zoneApplyTorch;
	[SerializeField] private ActiveZone m_zoneZoomEdge;
	[SerializeField] private Sprite m_layerBurningTorch;
	[SerializeField] private Sprite m_layerOarlock;
	[SerializeField] private Sprite m_layerLian;
	[SerializeField] private Sprite m_com1;
	[SerializeField] private Sprite m_com2;
	[SerializeField] private Sprite m_com3;

	[SerializeField] private Sprite m_hide1;
	[SerializeField] private Sprite m_hide2;
	[SerializeField] private Sprite m_hide3;
	[SerializeField] private Sprite m_idle1;
	[SerializeField] private Sprite m_idle2;
	[SerializeField] private Sprite m_idle3;

	[SerializeField] private ActiveZone m_zoneHide1;
	[SerializeField] private ActiveZone m_zoneHide2;
	[SerializeField] private ActiveZone m_zoneHide3;
	[SerializeField] private ActiveZone m_zoneIdle1;
	[SerializeField] private ActiveZone m_zoneIdle2;
	[SerializeField] private ActiveZone m_zoneIdle3;

	public override void Awake() {
		base.Awake();
		CreateLevelLink(m_portalBack, "104_dump_green", Cursor.Type.MoveDown);
		// The spiders destination uses CreateMGLink instead of CreateLevelLink.
		CreateMGLink(m_portalForwardSpiders, "106_spiders", Cursor.Type.MoveUp);
		CreateZoomLink(m_zoneZoomEdge, "105_zoom_edge");
	}

	protected override void OnFirstVisit() {
		base.OnFirstVisit();
		ShowTip("105_entrance_green_first_visit", true);
		// The cutscene sound starts through the callback passed to PlayMovie. It is stopped when
		// the movie finishes, before the follow-up tip appears.
		PlayMovie("105_cutscene_drema", 13, () => PlaySound(m_sounds["105_cutscene_drema"], false)).onFinish += () => {
			StopSound(m_sounds["105_cutscene_drema"]);
			ShowTip("105_entrance_green_after_movie", true);
		};
	}

	public override void Start() {
		base.Start();
		Beholder.AddBeholderEye(name, 125, m_zoneHide1, m_hide1, m_com1, m_zoneIdle1, m_idle1);
		Beholder.AddBeholderEye(name, 126, m_zoneHide2, m_hide2, m_com2, m_zoneIdle2, m_idle2);
		Beholder.AddBeholderEye(name, 127, m_zoneHide3, m_hide3, m_com3, m_zoneIdle3, m_idle3);
		Beholder.SetLevelBeholdersCount(name, 3);
		// These start hidden. ValidateLayers only ever shows them, so this hiding must come before
		// the call at the end of Start.
		m_portalForwardSpiders.Hide();
		m_layerLian.Hide();
		m_layerOarlock.Hide();
		// The torch animation stays stopped and hidden until the torch is applied.
		m_animTorch.StopAndHide();
		ShowTipOnClick(m_zoneApplyTorch, "105_entrance_green_cable_click_1", "105_entrance_green_cable_click_2");
		// When task.complete is false, the animation and sound play, and the burning torch is
		// granted only after they finish. Otherwise it is granted at once. In both paths,
		// Tools.Have stops a second copy from being added.
		AddApplyToolTask("105_torch", m_zoneApplyTorch, task => {
			m_zoneApplyTorch.Hide();
			if (!task.complete) {
				PlayAnimWithSound(m_animTorch, m_sounds["torch_sound"], false).onFinish += finish => {
					if (!Tools.Have("105_burning_torch")) {
						ToolFoundScreen.FlyToPanel(m_layerBurningTorch, onfinish => {
							Tools.Add("105_burning_torch");
							InventoryPanel.Reload(true);
						});
					}
				};
			}
			else if (!Tools.Have("105_burning_torch")) {
				ToolFoundScreen.FlyToPanel(m_layerBurningTorch, onfinish => {
					Tools.Add("105_burning_torch");
					InventoryPanel.Reload(true);
				});
			}
		});
		// Saved flags are applied after the hiding above.
		ValidateLayers();
	}

	/// <summary>
	/// The edge zoom sets 105_apply_oarlock and 105_apply_lian, so this check runs again whenever a
	/// zoom closes.
	/// </summary>
	public override void OnZoomClose(ZoomScene zoom) {
		base.OnZoomClose(zoom);
		ValidateLayers();
	}

	/// <summary>
	/// The checks are independent. The lian flag also unlocks the spiders portal. Neither check
	/// hides anything.
	/// </summary>
	private void ValidateLayers() {
		if (GameState.Has("105_apply_oarlock")) {
			m_layerOarlock.Show();
		}

		if (GameState.Has("105_apply_lian")) {
			m_layerLian.Show();
			m_portalForwardSpiders.Show();
		}
	}
}
