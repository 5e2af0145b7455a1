/*
 * Zoom on the book lock. Applying "27_medallion_parts" sets "27_zoom_book_open", which the dump
 * scene's ValidateLayers reads when the zoom closes, and plays the medallion light animation.
 */
using UnityEngine;

public class Scene_27_zoom_book : ZoomSceneTall
{
	[SerializeField] ActiveZone m_zoneApplyMedallionParts;
	[SerializeField] CompositionSequence m_animMedallionLight;

	public override void Awake()
	{
		base.Awake();
		m_animMedallionLight.StopAndHide();
		ShowTipOnClick(m_zoneApplyMedallionParts, new string[] { "27_zoom_book_lock_click", "27_zoom_book_lock_click_1" });
	}
	public override void Start()
	{
		base.Start();
		AddApplyToolTask("27_medallion_parts", m_zoneApplyMedallionParts, (task) =>
		{
			m_zoneApplyMedallionParts.Hide();
			GameState.Set("27_zoom_book_open");
			PlayAnimWithSound(m_animMedallionLight, m_sounds["medallion_light"], false);
			// The animation length is added to the usual delay, so the light finishes before the
			// zoom is disabled.
			DisableAt(ZoomDisablingTime + m_animMedallionLight.duration);
		}, false);
	}
}
