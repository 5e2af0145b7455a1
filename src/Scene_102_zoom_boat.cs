/*
 * Runs a zoom view in which the player finds an oarlock and applies a sleeping dart, and which
 * hides beholder eye 118. Both tool tasks are wrapped in one composite task, and the composite's
 * completion drives closing the zoom. Closing depends on two things: the composite being done, and
 * the eye being found. The composite-complete handler checks the eye. The idle-eye click handler
 * checks the composite, so whichever happens last closes the view.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class Scene_102_zoom_boat : ZoomSceneWide {
	[SerializeField] private Sprite m_layerOarlock;
	[SerializeField] private Sprite m_layerTranquilizer;
	[SerializeField] private ActiveZone m_zoneFindOarlock;
	[SerializeField] private ActiveZone m_zoneApplySleepingDart;
	[SerializeField] private Sprite m_com;
	[SerializeField] private Sprite m_hide;
	[SerializeField] private Sprite m_idle;

	[SerializeField] private ActiveZone m_zoneHide;
	[SerializeField] private ActiveZone m_zoneIdle;

	public override void Awake() {
		base.Awake();
	}

	public override void Start() {
		base.Start();
		// Eye 118 has a hidden pose and an idle pose, each with its own click zone.
		Beholder.AddBeholderEye(name, 118, m_zoneHide, m_hide, m_com, m_zoneIdle, m_idle);
		ShowTipOnClick(m_zoneApplySleepingDart, "102_zoom_boat_rifle_click");
		Task compositeTask = MakeCompositeTask("composit", AddFindToolTask("102_oarlock", m_layerOarlock.gameObject, m_zoneFindOarlock),
			AddApplyToolTask("102_sleeping_dart", m_zoneApplySleepingDart, task => {
				// The zone is hidden in both branches, so the dart cannot be applied twice.
				m_zoneApplySleepingDart.Hide();
				if (task.complete) {
					// The Tools.Have guard stops the tranquilizer from being added twice if this
					// callback runs again. The tool is added only when the fly-to-panel animation
					// finishes.
					if (!Tools.Have("102_tranquilizer")) {
						ToolFoundScreen.FlyToPanel(m_layerTranquilizer, onfinish => {
							Tools.Add("102_tranquilizer");
							InventoryPanel.Reload(true);
						});
					}
				}
				else if (!Tools.Have("102_tranquilizer")) {
					ToolFoundScreen.FlyToPanel(m_layerTranquilizer, onfinish => {
						Tools.Add("102_tranquilizer");
						InventoryPanel.Reload(true);
					});
				}
			})
		);
		// The zoom closes on completion only if its eye 118 was found. Otherwise the idle-eye
		// click below is the close path.
		compositeTask.onComplete += _ => {
			if (Beholder.IsFindBeholder(118)) {
				DisableAt(ZoomDisablingTime);
			}
		};
		// Clicking the idle eye closes the zoom only once the composite task is complete.
		m_zoneIdle.onMouseClick += _ => {
			if (compositeTask.complete) {
				DisableAt(ZoomDisablingTime);
			}
		};
	}
}
