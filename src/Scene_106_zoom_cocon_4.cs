/*
 * Handles the cocoon zoom. Cutting the cocoon with the glass knife sets 106_drema_free and reveals
 * a find zone for the torch. Finding the torch hides its shadow and closes the zoom.
 */
using UnityEngine;

public class Scene_106_zoom_cocon_4 : ZoomSceneWide {
	[SerializeField] private CompositionSequence m_animationCutingCocoon1;
	[SerializeField] private Sprite m_layerTorch;
	[SerializeField] private Sprite m_shadowTorch5;
	[SerializeField] private ActiveZone m_zoneApplyKnife;
	[SerializeField] private ActiveZone m_zoneFindTorch;

	public override void Awake() {
		base.Awake();
		m_layerTorch.Hide();
		m_zoneFindTorch.Hide();
		m_animationCutingCocoon1.Stop();
	}

	public override void Start() {
		base.Start();
		ShowTipOnClick(m_zoneApplyKnife, "not_tip");
		// When task.complete is false, the cutting animation and sound play. The torch zone
		// appears only when the animation finishes, and CloseAt(0f) is then called. In the other
		// branch, the animation is rewound twice, first with false and then with true, and the
		// zone appears at once.
		AddApplyToolTask("108_glass_knife", m_zoneApplyKnife, task => {
			m_zoneApplyKnife.Hide();
			GameState.SetIfNot("106_drema_free");
			if (!task.complete) {
				m_animationCutingCocoon1.Play();
				PlaySound(m_sounds["apply_knife"], false);
				m_animationCutingCocoon1.onFinish += finish => {
					m_zoneFindTorch.Show();
					CloseAt(0f);
				};
			}
			else {
				m_animationCutingCocoon1.Rewind(false);
				m_animationCutingCocoon1.Rewind(true);
				m_zoneFindTorch.Show();
			}
		});
		// Finding the torch hides its shadow sprite and disables the zoom.
		AddFindToolTask("105_torch", m_layerTorch.gameObject, m_zoneFindTorch, task => {
			m_shadowTorch5.Hide();
			DisableAt(ZoomDisablingTime);
		});
	}
}
