/*
 * Zoom on the fridge. Applying "14_ice_axe" breaks the ice and sets "27_zoom_fridge_axe_applied",
 * which makes the dump scene hide its ice layer. It then reveals a snowflake to find, and finding
 * it disables the zoom.
 */
using UnityEngine;

public class Scene_27_zoom_fridge : ZoomSceneTall
{
	[SerializeField] Sprite m_layerSnoflake;
	[SerializeField] CompositionSequence m_animIceCrash;
	[SerializeField] CompositionSequence m_animAxe;

	[SerializeField]ActiveZone m_zoneApplyIceAxe;
	[SerializeField] ActiveZone m_zoneFindSnowflake;

	[SerializeField] CompositionSequence m_beholder1hide;
	[SerializeField] CompositionSequence m_beholder1come;
	[SerializeField] CompositionSequence m_beholder1idle;
	[SerializeField] ActiveZone m_zoneBeholder1hide;
	[SerializeField] ActiveZone m_zoneBeholder1idle;

	override public void Awake()
	{
		base.Awake();
		m_layerSnoflake.Hide();
		m_animIceCrash.Stop();
		m_animAxe.Hide();
		m_zoneFindSnowflake.Hide();
		ShowTipOnClick(m_zoneApplyIceAxe, new string[] { "27_zoom_fridge_ice_click" });
	}

	override public void Start()
	{
		base.Start();
		// The eye is registered under the room name "27_dump" rather than this zoom's own name.
		// The dump scene registers four eyes but sets a count of five.
		Beholder.AddBeholderEye("27_dump", UserProfile.BeholderRoom.m_27_05_ice_cream, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);
		AddApplyToolTask("14_ice_axe", m_zoneApplyIceAxe, (task) =>
		{
			m_zoneApplyIceAxe.Hide();
			// The snowflake layer is shown in both branches. Only its find zone waits for the ice
			// to break.
			m_layerSnoflake.Show();
			GameState.Set("27_zoom_fridge_axe_applied");
			if (task.complete == false)
			{
				PlaySound(m_sounds["apply_axe"], false);
				m_animAxe.Show();
				m_animIceCrash.Play();
				// The find zone appears only when the crash animation ends, so the snowflake can't
				// be taken while the ice is still breaking.
				m_animIceCrash.onFinish += (finish) =>
				{
					m_zoneFindSnowflake.Show();
				};
			}
			else
			{
				// On a completed task the crash is rewound without sound or axe, and the find zone
				// is shown at once.
				m_animIceCrash.Rewind(true);
				m_zoneFindSnowflake.Show();
			}
		});
		AddFindToolTask("14_snowflake_sign", m_layerSnoflake.gameObject, m_zoneFindSnowflake, (task) =>
		{
			DisableAt(ZoomDisablingTime);
		});
	}
}
