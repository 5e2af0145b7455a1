/*
 * Runs a wall zoom as a chain of tasks. The screwdriver unlocks the panel trigger, and opening the
 * panel reveals a shared zone for the valve and the empty balloon, plus the lamp and a hidden eye.
 * Both tools are applied in that one zone and grouped into a composite task whose completion
 * inflates the balloon and reveals it to find. GameState flags record each step and choose the tip
 * shown for a click without a tool on the shared zone. OnWrongTool stops the two tools on the
 * shared zone from being handled as wrong.
 */
using System;
using UnityEngine;

public class Scene_16_zoom_wall : ZoomSceneTall
{
	[SerializeField] private ActiveZone m_zoneApplyScrewdriver;
	[SerializeField] private ActiveZone m_zoneOpenPanel;
	[SerializeField] private ActiveZone m_zoneClickValve;
	[SerializeField] private ActiveZone m_zoneApplyEmptyBalloonAndValve;
	[SerializeField] private ActiveZone m_zoneFindBalloon;
	[SerializeField] private ActiveZone m_zoneFindLamp;

	[SerializeField] private Sprite m_layerValve;
	[SerializeField] private Sprite m_layerBalloon;
	[SerializeField] private Sprite m_layerBalloonPart;
	[SerializeField] private Sprite m_layerLamp;
	[SerializeField] private Sprite m_layerCraneBase;

	[SerializeField] private CompositionSequence m_animOpenPanel;
	[SerializeField] private CompositionSequence m_animApplyScrewdriver;
	[SerializeField] private CompositionSequence m_animInsertBall;
	[SerializeField] private CompositionSequence m_animInflateBall;

	[SerializeField] private CompositionSequence m_beholder1hide;
	[SerializeField] private CompositionSequence m_beholder1come;
	[SerializeField] private CompositionSequence m_beholder1idle;

	[SerializeField] private ActiveZone m_zoneBeholder1hide;
	[SerializeField] private ActiveZone m_zoneBeholder1idle;


	public override void Awake()
	{
		base.Awake();
		
		m_zoneOpenPanel.Hide();
		m_zoneFindLamp.Hide();
		m_zoneApplyEmptyBalloonAndValve.Hide();
		m_zoneClickValve.Hide();
		m_zoneFindBalloon.Hide();

		// These two animations are only stopped and stay visible, while the insert and inflate
		// animations below are also hidden.
		m_animApplyScrewdriver.Stop();
		m_animOpenPanel.Stop();

		m_animInflateBall.StopAndHide();
		m_animInsertBall.StopAndHide();

		m_layerValve.Hide();
		m_layerBalloon.Hide();

		m_zoneBeholder1hide.Hide();

		ShowTipOnClick(m_zoneApplyScrewdriver, new string[] { "16_tiny_stairs_close_plate_click" });
	}

	public override void Start()
	{
		base.Start();

		Beholder.AddBeholderEye("16_tiny_stairs", 38, m_zoneBeholder1hide, m_beholder1hide, m_beholder1come, m_zoneBeholder1idle, m_beholder1idle);

		m_zoneApplyEmptyBalloonAndValve.onMouseClick += (a) =>
		{
			if (GenericPanel<InventoryPanel>.instance.activeTool == null)
			{
				// The balloon flag is checked before the valve flag, so its tip takes priority.
				if (GameState.Has("16_zoom_wall_balloon_applied"))
				{
					ShowTip("16_zoom_wall_after_ball_insert", true);
				}
				else if (GameState.Has("16_zoom_wall_valve_applied"))
				{
					ShowTip("16_zoom_wall_after_valve_insert", true);
				}
				else
				{
					ShowTip("16_zoom_wall_without_all", true);
				}
			}
		};

		AddApplyToolTask("17_screwdriver", m_zoneApplyScrewdriver, (task) =>
		{
			m_zoneApplyScrewdriver.Hide();

			// An incomplete task plays the screwdriver animation before revealing the panel zone.
			// A complete one shows the panel zone straight away.
			if (task.complete == false)
			{
				PlayAnimWithSound(m_animApplyScrewdriver, m_sounds["apply_screwdriver"]).onFinish += (CompositionSequence finish) =>
				{
					m_animApplyScrewdriver.StopAndHide();
					m_zoneOpenPanel.Show();
				};
			}
			else
			{
				m_animApplyScrewdriver.StopAndHide();
				m_zoneOpenPanel.Show();
			}
		}, false);

		AddTriggerTask(m_zoneOpenPanel, (task) =>
		{
			GameState.Set("16_zoom_wall_panel_opened");
			m_zoneOpenPanel.Hide();

			if (task.complete == false)
			{
				PlayAnimWithSound(m_animOpenPanel, m_sounds["open_panel"]).onFinish += (CompositionSequence finish) =>
				{
					m_zoneApplyEmptyBalloonAndValve.Show();
					m_zoneFindLamp.Show();
					m_zoneBeholder1hide.Show();
				};
			}
			else
			{
				m_animOpenPanel.Rewind(true);
				m_zoneApplyEmptyBalloonAndValve.Show();
				m_zoneFindLamp.Show();
				m_zoneBeholder1hide.Show();
			}
		}, Cursor.Type.HandAnimated);

		// Both apply tasks are attached to the same zone and grouped by MakeCompositeTask. Its
		// onComplete handler hides that zone and runs the inflation step.
		MakeCompositeTask("comp_task", AddApplyToolTask("17_valve", m_zoneApplyEmptyBalloonAndValve, (task) =>
		{
			m_layerValve.Show();
			GameState.Set("16_zoom_wall_valve_applied");

			if (task.complete == false)
			{
				PlaySound(m_sounds["valve_insert"]);
			}
		}, false),
		AddApplyToolTask("16_empty_ballon", m_zoneApplyEmptyBalloonAndValve, (task) =>
		{
			GameState.Set("16_zoom_wall_balloon_applied");

			if (task.complete == false)
			{
				PlayAnimWithSound(m_animInsertBall, m_sounds["ball_insert"]);
			}
			else
			{
				m_animInsertBall.Show();
				m_animInsertBall.Rewind(true);
			}
		}, false)).onComplete += (a) =>
		{
			m_zoneApplyEmptyBalloonAndValve.Hide();

			// When SetIfNot returns true, the inflation waits on a timer as long as the insert
			// animation, which is then hidden. Otherwise the inflated end state, including the
			// crane base, is shown at once.
			bool balloonInflate = GameState.SetIfNot("16_zoom_wall_balloon_inflated");

			if (balloonInflate)
			{
				AddTimer(m_animInsertBall.duration, (a2) =>
				{
					m_animInsertBall.Hide();
					// The valve layer is hidden while the inflation animation plays and shown
					// again with the balloon when it ends.
					m_layerValve.Hide();
					PlayAnimWithSound(m_animInflateBall, m_sounds["ball_inflate"]).onFinish += (CompositionSequence finish) =>
					{
						m_animInflateBall.Hide();
						m_layerValve.Show();
						m_layerBalloon.Show();
						m_layerBalloonPart.Show();
						m_zoneFindBalloon.Show();
					};
				});
			}
			else
			{
				m_animInsertBall.Hide();
				m_animInflateBall.Rewind(true);
				m_layerValve.Show();
				m_layerCraneBase.Show();
				m_layerBalloon.Show();
				m_layerBalloonPart.Show();
				m_zoneFindBalloon.Show();
			}
		};

		var b_task = AddFindToolTask("15_balloon", m_layerBalloon.gameObject, m_zoneFindBalloon, (task) =>
		{
			m_layerBalloonPart.Hide();
		});
		var l_task = AddFindToolTask("17_lamps#2", m_layerLamp.gameObject, m_zoneFindLamp, (task) =>
		{

		});

		var _task = MakeCompositeTask("comp_task", b_task, l_task);

		_task.onComplete += (a) =>
		{
			// The zoom closes here only if Beholder.IsFindBeholder(38) already holds. If not, the
			// idle eye click handler below closes it once this composite task is complete, so
			// either order of finding ends the zoom.
			if (Beholder.IsFindBeholder(38))
			{
				DisableAt(ZoomDisablingTime);
			}
		};

		m_zoneBeholder1idle.onMouseClick += (click) =>
		{
			if (_task.complete)
			{
				DisableAt(ZoomDisablingTime);
			}
		};
	}

	public override void OnWrongTool(ApplyToolTask task)
	{
		var activeTool = GenericPanel<InventoryPanel>.instance.activeTool.name;
		if (task.trigger == m_zoneApplyEmptyBalloonAndValve)
		{
			// On the shared zone, holding either the valve or the empty balloon skips the base
			// wrong-tool handling. The task whose toolName matches the held tool is marked
			// complete, and the other task simply returns. For example, while holding 17_valve,
			// the empty-balloon task returns and the valve task is set complete.
			if (activeTool == "17_valve" || activeTool == "16_empty_ballon")
			{
				if (task.toolName == activeTool)
				{
					task.complete = true;
				}
				return;
			}
		}
		base.OnWrongTool(task);
	}
}
