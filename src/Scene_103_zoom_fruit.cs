/*
 * Handles the fruit zoom. Applying the glass knife uncovers a mirror and swaps the fruit mask.
 * Finding that mirror closes the zoom. Each step writes a GameState flag that the stairs scene
 * uses to update its fruit layers.
 */
using UnityEngine;

public class Scene_103_zoom_fruit : ZoomSceneWide {
	[SerializeField] private Sprite m_layerMirror;
	[SerializeField] private Sprite m_layersMask2;
	[SerializeField] private Sprite m_mask1;
	[SerializeField] private ActiveZone m_zoneAppllyKnife;
	[SerializeField] private ActiveZone m_zoneFindMirror;

	public override void Awake() {
		base.Awake();
		// The mirror cannot be found before the knife is applied, and the second mask waits until
		// then too.
		m_zoneFindMirror.Hide();
		m_layersMask2.Hide();
	}

	public override void Start() {
		base.Start();
		ShowTipOnClick(m_zoneAppllyKnife, "103_zoom_fruit_click_1", "103_zoom_fruit_click_2", "103_zoom_fruit_click_3");
		AddApplyToolTask("108_glass_knife", m_zoneAppllyKnife, task => {
			m_zoneAppllyKnife.Hide();
			// SetIfNot keeps the flag write harmless if this callback runs again.
			GameState.SetIfNot("103_apply_knife");
			if (!task.complete) {
				// Only the branch where task.complete is false drops the active tool and plays the
				// cutting sound.
				GenericPanel<InventoryPanel>.instance.DropActiveTool(true, true);
				PlaySound(m_sounds["apply_knife"], false);
				m_zoneFindMirror.Show();
				m_mask1.Hide();
				m_layersMask2.Show();
			}
			else {
				m_zoneFindMirror.Show();
				m_mask1.Hide();
				m_layersMask2.Show();
			}
		}, true);
		AddFindToolTask("103_mirror_2", m_layerMirror.gameObject, m_zoneFindMirror, task => {
			// Sets the flag read by the stairs scene, then closes the zoom.
			GameState.SetIfNot("103_find_mirror");
			DisableAt(ZoomDisablingTime);
		});
	}
}
