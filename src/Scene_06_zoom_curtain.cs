/*
 * Runs the three steps of this zoom in order: applying the 06_locket tool to the slot, turning the
 * locket, then clicking the lacing. The last step sets the open-curtain flag and closes the zoom.
 * Each task callback hides its own zone and shows the next one, so the zones can only be used in
 * that order. When a task is already complete, its callback skips the animation and sound and sets
 * the end state directly.
 */
using UnityEngine;

/// <summary> Zoom scene chapter 6 locket. </summary>
public class Scene_06_zoom_curtain : ZoomSceneTall
{
	private const string	GS_06_ZOOM_CURTAIN_OPEN_CURTAIN = "gs_06_zoom_curtain_open_curtain";

	[SerializeField]
	private CompositionSequence		m_animationApplyLocket;
	[SerializeField]
	private CompositionSequence		m_animationDownLocket;
	[SerializeField]
	private CompositionSequence		m_animationTurnLocket;
	[SerializeField]
	private CompositionSequence		m_animationUntangle;

	[SerializeField]
	private ActiveZone				m_zoneApplyLocket;
	[SerializeField]
	private ActiveZone				m_zoneTurnLocket;
	[SerializeField]
	private ActiveZone				m_zoneClickLacing;
	[SerializeField]
	private ActiveZone				m_zoneClickCord;

	public override void Awake()
	{
		base.Awake();

		// The apply animation is only stopped, while the other three are also hidden; the turn
		// task hides it later with StopAndHide.
		m_animationApplyLocket.Stop();
		m_animationDownLocket.StopAndHide();
		m_animationTurnLocket.StopAndHide();
		m_animationUntangle.StopAndHide();
		m_zoneClickLacing.Hide();
		m_zoneTurnLocket.Hide();
	}

	public override void Start()
	{
		base.Start();
		ShowTipOnClick(m_zoneApplyLocket, 
			"06_zoom_locket_click_slot",
			"06_zoom_locket_click_slot1");

		ShowTipOnClick(m_zoneClickCord, "06_zoom_locket_click_cord");

		AddApplyToolTask("06_locket", m_zoneApplyLocket, task =>
			{
				m_zoneApplyLocket.Hide();
				m_zoneClickCord.Hide();
				GameState.SetIfNot("06_zoom_curtain_apply_locket");
				if (!task.complete)
				{
					PlayAnimWithSound(m_animationApplyLocket, m_sounds["apply_locket"])
					.onFinish = finish => 
					{
						m_zoneTurnLocket.Show();
					};
				}
				else
				{
					m_zoneTurnLocket.Show();
					m_animationApplyLocket.Rewind(true);
				}	
			}, false);

		AddTriggerTask(m_zoneTurnLocket, task =>
			{
				m_zoneTurnLocket.Hide();

				m_animationApplyLocket.StopAndHide();
				if (!task.complete)
				{
					PlayAnimWithSound(m_animationTurnLocket, m_sounds["turn_locket"])
					.onFinish = finish => 
					{
						m_animationTurnLocket.Hide();
						PlayAnimWithSound(m_animationDownLocket)
						.onFinish = finishDownLocket =>
						{
							m_zoneClickLacing.Show();
						};
					};
				}
				else
				{
					m_animationUntangle.Show();
					m_zoneClickLacing.Show();
				}
			}, Cursor.Type.HandAnimated);

		AddTriggerTask(m_zoneClickLacing, task =>
			{
				m_zoneClickLacing.Hide();

				m_animationDownLocket.Hide();
				if (!task.complete)
				{
					GameState.Set(GS_06_ZOOM_CURTAIN_OPEN_CURTAIN, true);

					PlayAnimWithSound(m_animationUntangle, m_sounds["pull_locket"])
					.onFinish = finish => 
					{
					};
				}

				// The zoom disables once the untangle duration plus ZoomDisablingTime has passed.
				// This also runs on the already-complete path, where nothing is played.
				DisableAt(m_animationUntangle.duration + ZoomDisablingTime);
			}, Cursor.Type.HandAnimated);
	}
}
