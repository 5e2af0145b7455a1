/*
 * Drema close-up: applying the sal ammoniac plays her getting up, sets "109_drema_wakeup" and
 * closes the zoom, which lets the barrack room start the final movie when it revalidates on close.
 * The tips shown before that depend on whether Tim is asleep.
 */
using UnityEngine;

public class Scene_109_zoom_drema : ZoomSceneWide {

	#region Variabls
	
	[SerializeField]
	private CompositionSequence m_animDremaIdle;
	[SerializeField]
	private CompositionSequence m_animDremaGetup;
	[SerializeField]
	private ActiveZone m_zoneApplyAmmon;

	#endregion
	
	#region Metods

	public override void Start() {
		base.Start();

		m_animDremaGetup.StopAndHide ();
		m_animDremaIdle.ShowAndPlay ();

		if (!GameState.Has ("109_tim_sleep"))
			ShowTipOnClick (m_zoneApplyAmmon, "109_zoom_drema_click_1", "109_zoom_drema_click_2");
		else
			ShowTipOnClick (m_zoneApplyAmmon, "109_zoom_drema_click_after_apply_tranq_1", "109_zoom_drema_click_after_apply_tranq_2",
				"109_zoom_drema_click_after_apply_tranq_3");

		AddApplyToolTask("109_sal_ammoniac", m_zoneApplyAmmon, task => {
			m_zoneApplyAmmon.Hide();
			// Set in both branches, so the wake-up state does not depend on the getup animation
			// finishing.
			GameState.SetIfNot("109_drema_wakeup");
			if (!task.complete)
			{
				PlaySound(m_sounds["apply_sal_ammoniac"], false);
				m_animDremaIdle.StopAndHide ();
				m_animDremaGetup.ShowAndPlay ();
				m_animDremaGetup.onFinish += (finish) => 
				{
					Disable ();
				};
			}
			else
			{
				m_animDremaIdle.StopAndHide ();
				m_animDremaGetup.Rewind();
				m_animDremaGetup.Rewind(true);
				Disable ();
			}
		}, false);
	}
	
	#endregion
}
