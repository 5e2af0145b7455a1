/*
 * Runs two steps in order. Applying the growth accelerator sets a flag, plays the growth animation
 * and then reveals the find zone. Finding there gives the 14_fire_sign tool and disables the zoom.
 */
using UnityEngine;

public class Scene_09_zoom_flower_left : ZoomSceneTall 
{
	[SerializeField] private ActiveZone m_zoneApplyGrowthAccelerator;
	[SerializeField] private ActiveZone m_zoneFindLocket;

	[SerializeField] private Sprite m_layerFireSign;

	[SerializeField] private CompositionSequence m_animApplyGrowthAccelerator;

	public override void Awake ()
	{
		base.Awake ();

		m_zoneFindLocket.Hide();
		m_animApplyGrowthAccelerator.Stop();

		ShowTipOnClick (m_zoneApplyGrowthAccelerator, new string[] {"09_flower_click","09_flower_click1"});
	}

	public override void Start ()
	{
		base.Start ();

		AddApplyToolTask("08_growth_accelator", m_zoneApplyGrowthAccelerator, task => {
			PlaySound(m_sounds["09_uskorenie_rosta"]);
			m_zoneApplyGrowthAccelerator.Hide();
			GameState.SetIfNot("09_zoom_flower_left_apply_growth_accelator");
			// A fresh application waits for the animation to finish. A task already complete skips
			// the animation and shows the find zone at once.
			if (!task.complete) {
				m_animApplyGrowthAccelerator.Play();
				m_animApplyGrowthAccelerator.onFinish += finish=> {
					m_zoneFindLocket.Show ();
				};
			}
			else {
				m_animApplyGrowthAccelerator.Rewind(false);
				m_animApplyGrowthAccelerator.Rewind(true);
				m_zoneFindLocket.Show();
			}
		}, false);

		AddFindToolTask("14_fire_sign", m_layerFireSign.gameObject, m_zoneFindLocket, task => {
			DisableAt(ZoomDisablingTime);
		});
	}
}
