/*
 * Zoom on the sphere socket, which works like the mailbox zoom: a find task takes the inserted
 * sphere out and three apply tasks put any of the three spheres in. The stored index decides which
 * sphere comes back. Each successful action reverts the opposite tasks so the cycle can repeat.
 * Inserting and removing also set or clear the whirlpool hint flags that the whirlpool zoom reads,
 * and a beholder eye is registered for this zoom.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scene_08_zoom_sphere : ZoomSceneTall
{
	#region === Serialized Fields ===
	[SerializeField] private ActiveZone m_zoneFindSphere;
	[SerializeField] private ActiveZone m_zoneApplySphere;
	[SerializeField] private ActiveZone m_zoneBeholderHide;
	[SerializeField] private ActiveZone m_zoneBeholderIdle;

	[SerializeField] private Sprite m_layerSphere;
	[SerializeField] private CompositionSequence m_insertSpehere;
	[SerializeField] private CompositionSequence m_insertedSpehereIdle;
	[SerializeField] private CompositionSequence[] m_lights;

	[SerializeField] private CompositionElement m_beholderHide;
	[SerializeField] private CompositionElement m_beholderCome;
	[SerializeField] private CompositionElement m_beholderIdle;
	#endregion

	private List<TriggerTask> m_findSphereTasks = new List<TriggerTask>();
	private List<ApplyToolTask> m_applyShpereTasks = new List<ApplyToolTask>();


	public override void Awake()
	{
		base.Awake();

		m_zoneApplySphere.Hide();
		m_insertSpehere.StopAndHide();

		foreach (CompositionSequence light in m_lights)
			light.StopAndHide();

		// Both mini-quest hints point into this zoom. Their flags are cleared in Start, so
		// visiting the zoom satisfies them.
		GlobalHint.RegisterMiniQuestInfo(this.name, m_zoneApplySphere.name, "hint_14_to_08_zoom_sphere");
		GlobalHint.RegisterMiniQuestInfo(this.name, m_zoneFindSphere.name, "13_need_find_sphere");
	}

	public override void Start()
	{
		base.Start();
		GameState.Remove("hint_14_to_08_zoom_sphere");
		GameState.Remove("13_need_find_sphere");

		Beholder.AddBeholderEye(
			this.name,
			10,
			m_zoneBeholderHide,
			m_beholderHide,
			m_beholderCome,
			m_zoneBeholderIdle,
			m_beholderIdle);

		ShowTipOnClick(
			m_zoneApplySphere,
			new[]
			{
				"08_zoom_sphere_post_click",
				"08_zoom_sphere_post_click1"
			});

		isNeededVisit = true;
		// The stored value is the float index 1 to 3 of the inserted sphere. When the key is
		// missing, the default 1f gives sphere 1.
		int sphereNumber = (int)(float)GameState.Get("08_zoom_sphere_inserted", 1f);

		m_findSphereTasks.Add(
			AddTriggerTask(
				m_zoneFindSphere,
				(task) =>
				{
					// Setting this flag makes the whirlpool zoom hint at its batiscaf portal, but
					// only after the aqualung is found and before the alarm-clock part.
					if (GameState.Has("14_zoom_aqualung_found") && !GameState.Has("26_zoom_cap_find_alarm_clock_part"))
					{
						Debug.Log("set GS_HINT_08_NEED_GO_IN_WHIRPOOL");
						GameState.Set("08_need_go_in_whirpool");
					}
					isNeededVisit = false;

					m_zoneFindSphere.Hide();
					m_zoneApplySphere.Show();
					m_insertedSpehereIdle.StopAndHide();

					foreach (CompositionSequence light in m_lights)
						light.StopAndHide();

					if (!task.complete)
					{
						// The index is read again here rather than trusting the captured value,
						// because it may have changed since Start.
						sphereNumber = (int)(float)GameState.Get("08_zoom_sphere_inserted", 1f);
						GameState.Remove("08_zoom_sphere_inserted");
						GameState.Remove("hint_08_to_08_zoom_whirpool");
						m_inputBlocker.Show(); ;
						foreach (var tc in m_applyShpereTasks)
							RevertTask(tc, tc.trigger);

						Tool sphere = null;
						if (Tools.Have("08_sphere_" + sphereNumber))
						{
							sphere = Tools.Get("08_sphere_" + sphereNumber);
							sphere.state = Tool.State.Active;
						}
						else
						{
							sphere = Tools.Add("08_sphere_" + sphereNumber);
						}
						DisableAt(ZoomDisablingTime);
						ToolFoundScreen.FlyToPanel(
							m_layerSphere,
							(tfs) => { InventoryPanel.Reload(true); });
					}
				},
				Cursor.Type.HandAnimated));

		// The for loop shares i across iterations, so each lambda needs its own nIndex. Capturing
		// i directly would make every task store 4.
		for (int i = 1; i <= 3; ++i)
		{
			int nIndex = i;

			m_applyShpereTasks.Add(
				AddApplyToolTask(
					"08_sphere_" + i,
					m_zoneApplySphere,
					(task) =>
					{
						m_zoneApplySphere.Hide();
						m_zoneFindSphere.Show();

						if (!task.complete)
						{
							Debug.Log("remove GS_HINT_08_NEED_GO_IN_WHIRPOOL");
							GameState.Remove("08_need_go_in_whirpool");
							PlaySound(m_sounds["insert_rock"]);
							m_inputBlocker.Show();
							m_insertSpehere.ShowAndPlay();
							// Input stays blocked for the length of the insert animation instead
							// of the usual zoom disabling time.
							DisableAt(m_insertSpehere.duration);
							GameState.Set("08_zoom_sphere_applied");
							GameState.Set("08_zoom_sphere_inserted", (float)nIndex);
							// The dump-portal hint is raised only when the boat is already ready.
							if (GameState.Has("08_zoom_boat_ready"))
								GameState.SetIfNot("hint_08_to_08_zoom_whirpool");

							foreach (var findTask in m_findSphereTasks)
								RevertTask(findTask, findTask.trigger);
						}
						else
						{
							// When the task is already complete, only the random light animations
							// run, every 2 to 10 seconds.
							PlayRandomAnimation(2.0f, 10.0f, m_lights);
						}
					}));
		}
    }

	public override void OnLeave()
	{
		if (!GameState.Has("08_zoom_sphere_inserted"))
			m_zoneApplySphere.Hide();

		// The find zone is hidden on leave only after a sphere has been applied and this zoom is
		// marked visited.
		if (GameState.Has("08_zoom_sphere_applied") && GameState.Has(this.name + Scene.Suffix._visited))
			m_zoneFindSphere.Hide();
        base.OnLeave();		
    }

    /// <summary>
    /// The same sphere routing as the mailbox zoom: only the apply task whose name matches the held
    /// sphere is completed.
    /// </summary>
    public override void OnWrongTool(ApplyToolTask task)
    {
        string toolName = GenericPanel<InventoryPanel>.instance.activeTool.name;
        if (task.trigger == m_zoneApplySphere && (toolName == "08_sphere_1" || toolName == "08_sphere_2" || toolName == "08_sphere_3"))
        {
            if (task.toolName == toolName)
                task.complete = true;
        }
        else
            base.OnWrongTool(task);
    }

    private void RevertTask(Task task, MouseResponder trigger)
    {
        GameState.Remove(task.name);
        task.complete = false;
        activeTasks.Remove(trigger.name);
        trigger.onMouseClick = null;
    }
}
