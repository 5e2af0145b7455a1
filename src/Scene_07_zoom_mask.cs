/*
 * Zoom scene where the scissors tool trims a mask piece. The piece then flies to the inventory,
 * and the "07_mask" tool counts its pieces. The trim animation is stopped in Awake and played only
 * when the tool is applied.
 */
using UnityEngine;

public class Scene_07_zoom_mask : ZoomSceneTall {
	[SerializeField] private CompositionSequence 	m_animationTrim;
	[SerializeField] private ActiveZone 			m_zoneApplyScissors;
	[SerializeField] private Sprite					m_layerMask;

	public override void Awake () {
		base.Awake();

		m_animationTrim.Stop();
	}

	public override void Start () {
		base.Start();
		// Clicking the zone before applying scissors shows one of these two tips.
		ShowTipOnClick(m_zoneApplyScissors, new string[] { "07_zoom_mask_click", "07_zoom_mask_click1"});
		// The final argument and the check inside both depend on "07_tv_apply_scisser", so the
		// active tool is dropped only when that flag is absent.
		AddApplyToolTask("08_scissors", m_zoneApplyScissors, (a) => {

			m_zoneApplyScissors.Hide();
			GameState.Set("07_mask", true);
			GameState.Set("07_zoom_mask_apply_scissors");
			if(!GameState.Has("07_tv_apply_scisser"))
				GenericPanel<InventoryPanel>.instance.DropActiveTool(true, true);

			// Keeps the zoom open for the full trim animation plus the standard closing delay.
			DisableAt(m_animationTrim.duration + ZoomDisablingTime);
			PlayAnimWithSound(m_animationTrim, m_sounds["scissors_cut"], false).onFinish = (b) => {

				ToolFoundScreen.FlyToPanel(m_layerMask, "07_mask", (tfs) => {

					GameState.Set("07_zoom_mask_found");
					// update mask count
					if (!Tools.Have("07_mask")) {
						Tools.Add("07_mask");
						var tool = Tools.Get("07_mask");
						tool.piecesFound = 1;
					}
					else {
						var tool = Tools.Get("07_mask");
						tool.piecesFound += 1;
					}

					// Reloads the inventory so the new piece count is shown.
					InventoryPanel.Reload(true);

				});
			};
		}, !GameState.Has("07_tv_apply_scisser"));
	}

}
