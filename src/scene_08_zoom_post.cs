/*
 * Mailbox zoom where a note, a chess piece and one of three spheres are handled. The sphere apply
 * zone appears only once both the note and the chess piece have been found. Inserting a sphere
 * stores its index, and clicking the find zone returns that same sphere to the inventory. The find
 * and apply tasks reset each other through RevertTask, so the sphere can be put in and taken out
 * repeatedly.
 */
using UnityEngine;
using System.Collections.Generic;

public class Scene_08_zoom_post : ZoomSceneTall
{
	[SerializeField] private ActiveZone m_zoneFindSphere;

	[SerializeField] private ActiveZone m_zoneApplySphere;

	[SerializeField] private ActiveZone m_zoneNote;
	[SerializeField] private ActiveZone m_zoneFindChes;

	private List<TriggerTask> m_findSphereTasks = new List<TriggerTask>();
	private List<ApplyToolTask> m_applyShpereTasks = new List<ApplyToolTask>();

	[SerializeField] private Sprite m_layerSphere;
	[SerializeField] private Sprite m_layerPostOpened;
	[SerializeField] private Sprite m_layerPostClosed;
	[SerializeField] private Sprite m_layerDiaryPage;
	[SerializeField] private Sprite m_layerChes;

	public override void Awake()
	{
		base.Awake();
		AddMiniQuest();

		m_zoneApplySphere.Hide();
		m_zoneFindSphere.Hide();
		m_layerSphere.Hide();

		m_zoneFindSphere.cursor = Cursor.Type.HandAnimated;
		// The post sprite is chosen from the inserted flag, so a revisit shows the closed post
		// while a sphere is still inside.
		if (GameState.Has("08_zoom_post_sphere_inserted"))
		{
			m_layerPostClosed.Show();
			m_layerPostOpened.Hide();
		}
		else
		{
			m_layerPostClosed.Hide();
			m_layerPostOpened.Show();
		}

		ShowTipOnClick(m_zoneApplySphere, new[] { "08_zoom_post_no_sphere" });
	}

	public override void Start()
	{
		base.Start();

		AddTriggerTask(
			m_zoneNote,
			(task) =>
			{
				m_zoneNote.Hide();
				GameState.SetIfNot("08_zoom_post_find_note");

				// When the note task is already complete, the postcard is skipped. The diary page
				// is hidden and the chapter is registered directly instead.
				if (!task.complete)
				{
					ShowPostCard(
					"chapter_02",
					() =>
					{
						// This shows the apply zone only if the chess piece was found too. The
						// chess callback below mirrors it by checking the note flag.
						if (GameState.Has("08_zoom_post_find_ches"))
							m_zoneApplySphere.Show();
						FlyToDiary(m_layerDiaryPage, "chapter_02");
					});
				}
				else
				{
					if (GameState.Has("08_zoom_post_find_ches"))
						m_zoneApplySphere.Show();
					m_layerDiaryPage.Hide();
					Profiles.current.journal.FindChapter("chapter_02");
				}
			},
			Cursor.Type.HandAnimated);

		AddFindToolTask(
			"06_chess#4",
			m_layerChes.gameObject,
			m_zoneFindChes,
			(task) =>
			{
				GameState.SetIfNot("08_zoom_post_find_ches");
				if (GameState.Has("08_zoom_post_find_note"))
					m_zoneApplySphere.Show();
			});

		// The stored value is the index of the inserted sphere (1..3) held as a float. It is read
		// here and updated on each insert, so the sphere taken out is the one last inserted.
		int sphereNumber = 0;
		if (GameState.Has("08_zoom_post_sphere_inserted"))
			sphereNumber = (int)(float)GameState.Get("08_zoom_post_sphere_inserted", 1f);

		// Taking the sphere out reverts all three apply tasks, so any sphere can be inserted
		// again. It reactivates the inventory tool if one exists and otherwise adds it.
		m_zoneFindSphere.onMouseClick +=
			(click) =>
			{
				isNeededVisit = true;
				GameState.Set("08_mq_need_use_gem_1", false);
				m_zoneFindSphere.Hide();
				m_zoneApplySphere.Show();
				GameState.Remove("08_zoom_post_sphere_inserted");
				m_inputBlocker.Show();
				m_layerPostClosed.Hide();
				m_layerPostOpened.Show();
				foreach (var task in m_applyShpereTasks)
					RevertTask(task, task.trigger);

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
			};

		// Creates one apply task per sphere name, 08_sphere_1 to 08_sphere_3, all on the same
		// zone. nIndex is copied because lambdas share the loop variable i, which would read 4
		// once the loop ends.
		for (int i = 1; i <= 3; ++i)
		{
			int nIndex = i;
			m_applyShpereTasks.Add(
				AddApplyToolTask(
					"08_sphere_" + i,
					m_zoneApplySphere,
					(task) =>
					{
						isNeededVisit = false;
						m_zoneApplySphere.Hide();
						m_zoneFindSphere.Show();
						if (!task.complete)
						{
							PlaySound(m_sounds["insert_post"]);
							m_inputBlocker.Show();
							m_layerSphere.Show();
							m_layerPostOpened.Hide();
							m_layerPostClosed.Show();
							DisableAt(ZoomDisablingTime);
							GameState.Set("08_zoom_post_sphere_inserted", (float)nIndex);
							// Updating the captured sphereNumber makes a later click on the find
							// zone in this same visit return the sphere just inserted.
							sphereNumber = nIndex;
							foreach (var findTask in m_findSphereTasks)
								RevertTask(findTask, findTask.trigger);
						}
						else
						{
							m_layerSphere.Show();
						}
					}));
		}
	}

	public override void OnLeave()
	{
		if (!GameState.Has("08_zoom_post_sphere_inserted")) m_zoneFindSphere.Hide();
		if (GameState.Has("08_zoom_post_sphere_inserted")) m_zoneApplySphere.Hide();
		base.OnLeave();
	}

	/// <summary>
	/// Any of the three spheres on the apply zone avoids the base wrong-tool handling. Only the
	/// task whose tool name matches is marked complete, and the other two tasks fall through
	/// silently.
	/// </summary>
	public override void OnWrongTool(ApplyToolTask task)
	{
		string toolName = GenericPanel<InventoryPanel>.instance.activeTool.name;
		if ((task.trigger == m_zoneApplySphere) && (toolName == "08_sphere_1" || toolName == "08_sphere_2" || toolName == "08_sphere_3"))
		{
			if (task.toolName == toolName)
				task.complete = true;
		}
		else
			base.OnWrongTool(task);
	}

	/// <summary>
	/// Removes the task's saved flag, clears its completion, drops it from activeTasks by trigger
	/// name and clears every click handler on the trigger.
	/// </summary>
	private void RevertTask(Task task, MouseResponder trigger)
	{
		GameState.Remove(task.name);
		task.complete = false;
		activeTasks.Remove(trigger.name);
		trigger.onMouseClick = null;
	}

	/// <summary>
	/// Registers the mini-quest hint for the apply zone and resets its flag to false if it was
	/// true.
	/// </summary>
	private void AddMiniQuest()
	{
		GlobalHint.RegisterMiniQuestInfo(this.name, m_zoneApplySphere.name, "08_mq_need_use_gem_1");
		if ((bool)GameState.Get("08_mq_need_use_gem_1", false))
			GameState.Set("08_mq_need_use_gem_1", false);
	}
}
