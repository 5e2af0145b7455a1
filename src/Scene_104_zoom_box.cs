/*
 * Handles the box zoom. Using the crowbar opens the box and reveals zones for the jerrycan, the
 * rag and a mirror-part slot. Applying the mirror part then reveals the mirror's find zone. The
 * three finds are joined in one composite task, whose completion closes the zoom. The mirror can
 * therefore only be collected after both tool applications.
 */
using UnityEngine;

public class Scene_104_zoom_box : ZoomSceneWide {
	[SerializeField] private CompositionSequence m_animBoxOpen;
	[SerializeField] private Sprite m_jarrycan;
	[SerializeField] private Sprite m_layerMirror;
	[SerializeField] private Sprite m_layerPartMirror;
	[SerializeField] private Sprite m_layerRag;
	[SerializeField] private Sprite m_layerBoxMask;
	[SerializeField] private ActiveZone m_zoneApplyCrowbar;
	[SerializeField] private ActiveZone m_zoneApplyMirrorPart;
	[SerializeField] private ActiveZone m_zoneFindJerrycan;
	[SerializeField] private ActiveZone m_zoneFindRag;
	[SerializeField] private ActiveZone m_zoneFindMirror;

	public override void Awake() {
		base.Awake();
		// Everything behind the lid stays hidden and inactive until the crowbar is applied.
		m_animBoxOpen.Stop();
		m_layerPartMirror.Hide();
		m_zoneFindJerrycan.Hide();
		m_zoneFindRag.Hide();
		m_zoneApplyMirrorPart.Hide();
		m_zoneFindMirror.Hide();
	}

	public override void Start() {
		base.Start();
		ShowTipOnClick(m_zoneApplyCrowbar, "104_zoom_box_click_1", "104_zoom_box_click_2");
		// Both branches reveal the same zones. When task.complete is false, the sound and opening
		// animation play. Otherwise the contents are shown directly and the animation is rewound.
		AddApplyToolTask("110_crowbar", m_zoneApplyCrowbar, task => {
			m_zoneApplyCrowbar.Hide();
			m_zoneApplyMirrorPart.Show();
			m_zoneFindJerrycan.Show();
			m_zoneFindRag.Show();
			if (!task.complete) {
				PlaySound(m_sounds["apply_crowbar"], false);
				m_animBoxOpen.Play();
			}
			else {
				m_jarrycan.Show();
				m_layerMirror.Show();
				m_layerRag.Show();
				m_layerBoxMask.Show();
				m_animBoxOpen.Rewind(true);
			}
		});
		// Only this step reveals the mirror's find zone.
		AddApplyToolTask("104_part_mirror", m_zoneApplyMirrorPart, task => {
			m_zoneApplyMirrorPart.Hide();
			m_layerPartMirror.Show();
			m_zoneFindMirror.Show();
		});
		// The zoom closes only after all three finds are done, in any order.
		MakeCompositeTask("composit", AddFindToolTask("104_rag", m_layerRag.gameObject, m_zoneFindRag), AddFindToolTask("104_jarrycan", m_jarrycan.gameObject, m_zoneFindJerrycan), AddFindToolTask("103_mirror_3", m_layerMirror.gameObject, m_zoneFindMirror)).onComplete +=
			complite => DisableAt(ZoomDisablingTime);
	}
}
