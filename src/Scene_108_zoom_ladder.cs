/*
 * Ladder close-up: applying the hook lowers the ladder and reveals the link to the antenna level,
 * which Awake creates hidden.
 */
using UnityEngine;

public class Scene_108_zoom_ladder : ZoomSceneTall {
	
	#region Variabls
	
	[SerializeField]
	private CompositionSequence m_animLedderDown;

	[SerializeField]
	private ActiveZone m_zoneApplyHook;

	[SerializeField]
	private ActiveZone m_portal110Antenna;
	
	#endregion

	#region Metods
	
	public override void Awake()
	{
		base.Awake ();
		CreateLevelLink(m_portal110Antenna, "110_antenna", Cursor.Type.MoveUp);
		m_portal110Antenna.Hide ();
	}
	
	public override void Start()
	{
		base.Start();
		
		m_animLedderDown.Stop();
		
		ShowTipOnClick(m_zoneApplyHook, "108_zoom_ladder_click_1", "108_zoom_ladder_click_2");
		// The portal opens in both branches; only the branch where task.complete is false plays
		// the sound, the tip and the lowering animation, while the other calls Rewind instead of
		// Play.
		AddApplyToolTask("108_hook", m_zoneApplyHook, task => {
			m_zoneApplyHook.Hide();
			m_portal110Antenna.Show ();
			if(!task.complete){
				PlaySound(m_sounds["apply_hook"], false);
				ShowTip("108_zoom_ledder_after_apply_hook",false);
				m_animLedderDown.Play();}
			else { m_animLedderDown.Rewind(); m_animLedderDown.Rewind(true);}
		});
		
	}
	
	#endregion
}
