/*
 * Lets the sphere on the post be inserted and removed any number of times. The find task and the
 * three apply tasks, one per sphere tool, each revert the tasks of the other kind when they fire.
 * They also set 09_zoom_post_sphere_true or _false, which the stairway scene reads. The inserted
 * sphere's number is stored, so taking the sphere back returns the same tool.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class Scene_09_zoom_post : ZoomSceneTall 
{
	[SerializeField] private ActiveZone m_zoneFindSphere;
	[SerializeField] private ActiveZone m_zoneApplySphere;

	[SerializeField] private Sprite m_layerSphere;

	private List<TriggerTask> m_findSphereTasks = new List<TriggerTask>();
	private List<ApplyToolTask> m_applyShpereTasks = new List<ApplyToolTask>();

    public override void Awake()
    {
        base.Awake();

		m_zoneFindSphere.Hide();
		m_layerSphere.Hide();
    }

	public override void Start ()
	{
		base.Start ();

		int sphereNumber = 0;

		GlobalHint.RegisterMiniQuestInfo(name, m_zoneApplySphere.name, "mq_09_need_to_hint", true); 
		GameState.Remove ("mq_09_need_to_hint");

		if(GameState.Has("09_zoom_post_sphere_inserted"))
			sphereNumber = (int)(float)GameState.Get("09_zoom_post_sphere_inserted", 1f);

        ShowTipOnClick(m_zoneApplySphere, new string[]{"09_click_emty_post"});

		// Задание по поиску сферы
		m_findSphereTasks.Add (
			AddTriggerTask (m_zoneFindSphere, task => {
				m_zoneFindSphere.Hide();
				m_zoneApplySphere.Show();
				isNeededVisit = true;
				if(!task.complete) {
					GameState.Remove ("09_zoom_post_sphere_inserted");
					GameState.Set("09_zoom_post_sphere_false");
					GameState.Remove ("09_zoom_post_sphere_true");
					m_inputBlocker.Show();

					foreach(var i in m_applyShpereTasks) {
						RevertTask(i, i.trigger);
					}
					Tool tool = null;
					// A sphere tool already held is reused with its state set to 1, instead of
					// adding another.
					if(Tools.Have("08_sphere_" + sphereNumber)) {
						tool = Tools.Get("08_sphere_" + sphereNumber);
						tool.state = 1;
					}
					else
						tool = Tools.Add("08_sphere_" + sphereNumber);

					DisableAt(ZoomDisablingTime);
					ToolFoundScreen.FlyToPanel(m_layerSphere, tfs=> {
						InventoryPanel.Reload(true);
					});	
				}
			}, Cursor.Type.HandAnimated)
			);	

		// Задания по вставке сферы-тотемов
		for (int i = 1; i <= 3; i++) {
			// Copied because a for-loop variable is shared by all closures. Without the copy,
			// every handler would see 4.
			var local = i;
			m_applyShpereTasks.Add(
				AddApplyToolTask("08_sphere_" + local, m_zoneApplySphere, task => {
					isNeededVisit = false;
					m_zoneApplySphere.Hide();
					m_zoneFindSphere.Show();
					if(!task.complete) {
						PlaySound("08/08_insert_sphere_rock");  
						m_inputBlocker.Show();
						m_layerSphere.Show();
						DisableAt(ZoomDisablingTime);
						GameState.Set("09_zoom_post_sphere_inserted", (float)local);
						GameState.Set("09_zoom_post_sphere_true");
						GameState.Remove ("09_zoom_post_sphere_false");

						foreach (var j in m_findSphereTasks) {
							RevertTask(j, j.trigger);
						}
					}
					else {
						m_layerSphere.Show ();
					}
				}, false
				)
			);
		}
	}

	public override void OnLeave ()
	{
		if (GameState.Has("09_zoom_post_sphere_false"))
			m_zoneApplySphere.Hide();
		if (GameState.Has("09_zoom_post_sphere_true"))
			m_zoneFindSphere.Hide();
		base.OnLeave ();
	}

	public override void OnWrongTool (ApplyToolTask task)
	{
		var activeTool = InventoryPanel.instance.activeTool.name;
		if(task.trigger == m_zoneApplySphere) {
			// Any sphere used on the apply zone skips the base wrong-tool handling. If the sphere
			// matches this task's tool, the task is marked complete.
			if(activeTool == "08_sphere_1" || activeTool == "08_sphere_2" || activeTool == "08_sphere_3") {
				if(task.toolName == activeTool) {
					task.complete = true;
				}
				return;
			}
		}
		base.OnWrongTool (task);
	}

	private void RevertTask(Task task, MouseResponder trigger) {
		// Undoes a completed task: its saved flag, completion and active-task entry are removed,
		// and its trigger loses all click handlers.
		GameState.Remove (task.name);
		task.complete = false;
		activeTasks.Remove(trigger.name);
		trigger.onMouseClick = null;
	}
}
