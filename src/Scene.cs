using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A playable screen: a location (QuestScene), a close-up (ZoomScene), a hidden-object round or a
/// mini-game. It links to other levels (CreateLevelLink and friends: clicking the zone loads the
/// level, or opens the close-up over this scene), shows tips, and runs the quest tasks: every task
/// sits in activeTasks under its zone's name and the zone's click drives it (a held inventory tool
/// goes to the zone's tool tasks, an empty hand takes a tool or fires a trigger). Tasks saved as done
/// are replayed when created (see Task). It also gives hint targets, scrolls a wide location, shows
/// postcards and sends diary pages to the diary.
/// </summary>
public class Scene : Screen
{
	/// <summary>
	/// Endings of GameState keys made from a scene name.
	/// </summary>
	public static class Suffix
	{
		/// <summary>
		/// Set when the scene has been visited once.
		/// </summary>
		public const string _visited = "_visited";
	}

	private const string c_neededVisit = "_needed_visit";
	private const float c_scrollTime = 1.0f;
	private const float c_zoomOutTime = 0.5f;
	private const float c_postCardFade = 0.7f;
	private const float c_flyToDiaryTime = 1.0f;

	/// <summary>
	/// Set during a mouse up by whoever handled the click so App does not drop the held tool after
	/// it (App clears it before each mouse up).
	/// </summary>
	public static bool m_dontDropTool;

	/// <summary>
	/// How far a wide location scrolls: x runs from -right (its right part on screen) to left.
	/// </summary>
	[SerializeField] protected float m_scrollLeftDistance;
	[SerializeField] protected float m_scrollRightDistance;

	protected string m_returnLocationID = string.Empty;
	protected ColorPlane m_fade;
	protected Sprite m_rootSprite;
	protected bool m_complete;
	protected List<string> m_hintIgnoredTasks = new List<string>();

	private Dictionary<string, List<Task>> m_activeTasks = new Dictionary<string, List<Task>>();
	private Dictionary<string, ActiveZone> m_portals = new Dictionary<string, ActiveZone>();
	private Dictionary<string, GameElement> m_zoomLinks = new Dictionary<string, GameElement>();
	private CompositeTask m_globalTask;
	private bool m_scrolled;
	private GameElement m_postCard;
	private Action m_postCardOnClose;

	#region Life cycle

	public override void Awake()
	{
		base.Awake();

		// The fade behind postcards: the whole view, in front of the scene, hidden until used.
		GameObject go = new GameObject("fade");
		go.transform.parent = transform;
		m_fade = go.AddComponent<ColorPlane>();
		Vector2 size = new Vector2(Mathf.Max((float)App.ScreenWidth, (float)UI.viewSize.x), Mathf.Max((float)App.ScreenHeight, (float)UI.viewSize.y));
		m_fade.hotSpot = size / 2;
		m_fade.Init(size);
		m_fade.color = Color.black;
		go.transform.localPosition = new Vector3(App.ScreenWidth / 2.0f, App.ScreenHeight / 2.0f, -700) - new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
		m_fade.onMouseClick += delegate(MouseResponder r) { ClosePostCard(null); };
		m_fade.Hide();

		m_globalTask = new CompositeTask(name + "_global_task");
		m_scrolled = m_scrollLeftDistance + m_scrollRightDistance > 0;
	}

	/// <summary>
	/// The screen under a starting close-up gets OnZoomClose when the close-up closes. The first
	/// visit calls OnFirstVisit.
	/// </summary>
	public override void Start()
	{
		// Taken before base.Start pushes this screen on the stack.
		Scene parent = App.screenStack.Top() as Scene;

		base.Start();

		ZoomScene zoom = this as ZoomScene;
		if (zoom != null && parent != null)
		{
			zoom.onClose += parent.OnZoomClose;
		}

		if (GameState.SetIfNot(name + Suffix._visited))
		{
			OnFirstVisit();
		}

		// The in-game panel stands over every game scene; leaving for the main menu hid it.
		if (IngamePanel.instance != null)
		{
			IngamePanel.Show();
			IngamePanel.instance.ShowReturnButtonIfNeeded(this);
		}
	}

	public override void OnBecameTop()
	{
		base.OnBecameTop();
		if (IngamePanel.instance != null)
		{
			IngamePanel.instance.ShowReturnButtonIfNeeded(this);
		}
	}

	public override void OnLeave()
	{
		GlobalHint.CollectSceneInfo(this);
		if (isNeededVisit)
		{
			GameState.Set(name + c_neededVisit);
		}
		else
		{
			GameState.Remove(name + c_neededVisit);
		}
		base.OnLeave();
	}

	protected virtual void OnFirstVisit()
	{
	}

	/// <summary>
	/// Called when a close-up opened over this scene closes. A close-up that disabled itself
	/// (ZoomScene.Disable) no longer opens: its link zone is hidden.
	/// </summary>
	public virtual void OnZoomClose(ZoomScene zoom)
	{
		GameElement zone;
		if (m_zoomLinks.TryGetValue(zoom.name, out zone) && GameState.Has(zoom.name + "_disabled"))
		{
			zone.Hide();
		}
	}

	/// <summary>
	/// The mini-game skip (MinigamePanel) asks the scene to finish itself.
	/// </summary>
	public virtual void OnSkip()
	{
	}

	public bool complete
	{
		get { return m_complete; }
		set { m_complete = value; }
	}

	/// <summary>
	/// A close-up that still needs the player (an unsolved puzzle) keeps its link counted as not
	/// visited (isAllZoomsVisited).
	/// </summary>
	public bool isNeededVisit
	{
		get;
		set;
	}

	/// <summary>
	/// True when every close-up this scene links to and can open has been visited and needs nothing
	/// more.
	/// </summary>
	public bool isAllZoomsVisited
	{
		get
		{
			foreach (KeyValuePair<string, GameElement> link in m_zoomLinks)
			{
				if (!link.Value.visible || link.Value.ignoreMouse || GameState.Has(link.Key + "_disabled"))
				{
					continue;
				}
				if (!GameState.Has(link.Key + Suffix._visited) || GameState.Has(link.Key + c_neededVisit))
				{
					return false;
				}
			}
			return true;
		}
	}

	public string ReturnLocationID
	{
		get { return m_returnLocationID; }
	}

	#endregion

	#region Links

	/// <summary>
	/// Every link of the scene by the level or close-up it leads to.
	/// </summary>
	public Dictionary<string, ActiveZone> portals
	{
		get { return m_portals; }
	}

	/// <summary>
	/// Clicking the zone replaces this location with the level (App.LoadLevel clears the screen
	/// stack and loads it). Without a cursor the zone keeps the one it has.
	/// </summary>
	public void CreateLevelLink(GameElement zone, string levelName, Cursor.Type? cursor = null)
	{
		if (cursor != null)
		{
			zone.cursor = cursor.Value;
		}
		AddPortal(levelName, zone);
		zone.onMouseClick += delegate(MouseResponder r)
		{
			App.LoadLevel(levelName);
		};
	}

	/// <summary>
	/// Clicking the zone opens the close-up over this scene (App.LoadScreen freezes this scene and
	/// loads the close-up, which pushes itself on start). The zone of a close-up that disabled itself
	/// is hidden (here, or by OnZoomClose).
	/// </summary>
	public void CreateZoomLink(GameElement zone, string zoomName)
	{
		zone.cursor = Cursor.Type.Zoom;
		AddPortal(zoomName, zone);
		m_zoomLinks[zoomName] = zone;
		if (GameState.Has(zoomName + "_disabled"))
		{
			zone.Hide();
		}
		zone.onMouseClick += delegate(MouseResponder r)
		{
			App.LoadScreen(zoomName);
		};
	}

	/// <summary>
	/// A full-screen close-up is a location of its own: the link loads it like a level and marks it
	/// as a close-up for the navigation hint (GameState zoomName + "_is_fs_zoom").
	/// </summary>
	public void CreateFSZoomLink(GameElement zone, string zoomName, Cursor.Type? cursor = null)
	{
		GameState.Set(zoomName + "_is_fs_zoom");
		CreateLevelLink(zone, zoomName, cursor != null ? cursor : Cursor.Type.Zoom);
	}

	/// <summary>
	/// Loads a hidden-object round; the round comes back here by itself when done.
	/// </summary>
	public void CreateHOLink(GameElement zone, string hoName)
	{
		CreateLevelLink(zone, hoName, Cursor.Type.Zoom);
	}

	public void CreateMGLink(GameElement zone, string mgName, Cursor.Type? cursor = null)
	{
		CreateLevelLink(zone, mgName, cursor != null ? cursor : Cursor.Type.Zoom);
	}

	private void AddPortal(string target, GameElement zone)
	{
		ActiveZone activeZone = zone as ActiveZone;
		if (activeZone != null)
		{
			m_portals[target] = activeZone;
		}
	}

	#endregion

	#region Tips

	/// <summary>
	/// Shows the text of the tip key (table "tips") in the tip panel; withSound also plays the tip
	/// sound.
	/// </summary>
	public void ShowTip(string tip, bool withSound = false)
	{
		IngamePanel.ShowTip(Localization.GetString(tip, "tips"));
		if (withSound)
		{
			AudioSystem.PlaySound("common/tip", false);
		}
	}

	/// <summary>
	/// A click on the zone with an empty hand shows the tips one after the other. A click with a
	/// tool, or on a zone hidden by the click's task, shows none.
	/// </summary>
	public void ShowTipOnClick(GameElement zone, params string[] tips)
	{
		ShowTipInfo info = new ShowTipInfo(tips);
		zone.onMouseClick += delegate(MouseResponder r)
		{
			if (!zone.visible)
			{
				return;
			}
			if (GenericPanel<InventoryPanel>.instance != null && GenericPanel<InventoryPanel>.instance.activeTool != null)
			{
				return;
			}
			ShowTip(info.GetNext());
		};
	}

	#endregion

	#region Tasks

	/// <summary>
	/// The tasks by the name of their zone.
	/// </summary>
	public Dictionary<string, List<Task>> activeTasks
	{
		get { return m_activeTasks; }
	}

	/// <summary>
	/// The hidden-object round's items (HiddenObjectScene adds them).
	/// </summary>
	public CompositeTask globalTask
	{
		get { return m_globalTask; }
	}

	/// <summary>
	/// Clicking the zone with an empty hand takes the tool (a "tool#n" name takes piece n): the tool
	/// joins the inventory (Tools) and the layer flies there (ToolFoundScreen), the zone hides.
	/// </summary>
	public FindToolTask AddFindToolTask(string tool, GameObject layer, GameElement zone, System.Action<Task> onComplete = null)
	{
		FindToolTask task = new FindToolTask(TaskName("find", zone, tool), tool, layer, zone);
		AddTask(zone, task);
		if (task.complete)
		{
			// Taken on an earlier visit.
			layer.GetComponent<GameElement>().Hide();
			zone.Hide();
		}
		task.onComplete = onComplete;
		return task;
	}

	/// <summary>
	/// Completes when the inventory tool named tool is used on the zone; the tool is used up unless
	/// isTest. Another tool there calls OnWrongTool.
	/// </summary>
	public ApplyToolTask AddApplyToolTask(string tool, GameElement zone, System.Action<Task> onComplete = null, bool isTest = false)
	{
		ApplyToolTask task = new ApplyToolTask(TaskName("apply", zone, tool), tool, zone, isTest);
		AddTask(zone, task);
		task.onComplete = onComplete;
		return task;
	}

	/// <summary>
	/// Completes when the zone is clicked with an empty hand.
	/// </summary>
	public TriggerTask AddTriggerTask(GameElement zone, System.Action<Task> onComplete, Cursor.Type? cursor = null)
	{
		if (cursor != null)
		{
			zone.cursor = cursor.Value;
		}
		TriggerTask task = new TriggerTask(TaskName("trigger", zone, null), zone);
		AddTask(zone, task);
		task.onComplete = onComplete;
		return task;
	}

	/// <summary>
	/// A plain click handler, nothing saved.
	/// </summary>
	public void AddTrigger(GameElement zone, Action callback)
	{
		zone.onMouseClick += delegate(MouseResponder r)
		{
			callback();
		};
	}

	public CompositeTask MakeCompositeTask(string name, params Task[] tasks)
	{
		CompositeTask task = new CompositeTask(this.name + "_" + name);
		foreach (Task subtask in tasks)
		{
			task.AddSubtask(subtask);
		}
		return task;
	}

	/// <summary>
	/// The default answer to a wrong tool: one of the wrong-tool tips. App then puts the tool back.
	/// </summary>
	public virtual void OnWrongTool(ApplyToolTask task)
	{
		List<string> tips = new List<string>();
		tips.Add(TipsList.TIP_WRONG_TOOL_1);
		tips.Add(TipsList.TIP_WRONG_TOOL_2);
		tips.Add(TipsList.TIP_WRONG_TOOL_3);
		ShowTip(Randomizer.Select(tips));
	}

	private string TaskName(string kind, GameElement zone, string tool)
	{
		string taskName = name + "_" + kind + "_" + zone.name;
		return tool != null ? taskName + "_" + tool : taskName;
	}

	/// <summary>
	/// The zone gets the task dispatcher with its first task (again after scene code dropped the
	/// zone's tasks and handlers, as RevertTask does); a task made again under the same name
	/// replaces the old one.
	/// </summary>
	private void AddTask(GameElement zone, Task task)
	{
		List<Task> tasks;
		if (!m_activeTasks.TryGetValue(zone.name, out tasks))
		{
			tasks = new List<Task>();
			m_activeTasks.Add(zone.name, tasks);
			zone.onMouseClick += OnTaskZoneClick;
		}
		tasks.RemoveAll(t => t.name == task.name);
		tasks.Add(task);
	}

	private void OnTaskZoneClick(MouseResponder zone)
	{
		List<Task> tasks;
		if (!m_activeTasks.TryGetValue(zone.name, out tasks))
		{
			return;
		}
		Tool tool = GenericPanel<InventoryPanel>.instance != null ? GenericPanel<InventoryPanel>.instance.activeTool : null;
		if (tool != null)
		{
			ApplyToolTask waiting = null;
			foreach (Task task in tasks)
			{
				ApplyToolTask applyTask = task as ApplyToolTask;
				if (applyTask == null || applyTask.complete)
				{
					continue;
				}
				if (applyTask.toolName == tool.name)
				{
					ApplyTool(applyTask, tool);
					return;
				}
				if (waiting == null)
				{
					waiting = applyTask;
				}
			}
			if (waiting != null)
			{
				OnWrongTool(waiting);
				return;
			}
		}

		foreach (Task task in tasks)
		{
			if (task.complete)
			{
				continue;
			}
			FindToolTask findTask = task as FindToolTask;
			if (findTask != null)
			{
				FindTool(findTask);
				continue;
			}
			if (task is TriggerTask)
			{
				task.Complete();
			}
		}
	}

	private static GameElement TriggerOf(Task task)
	{
		if (task is FindToolTask)
		{
			return ((FindToolTask)task).trigger;
		}
		if (task is ApplyToolTask)
		{
			return ((ApplyToolTask)task).trigger;
		}
		if (task is TriggerTask)
		{
			return ((TriggerTask)task).trigger;
		}
		return null;
	}

	/// <summary>
	/// The task's handler runs with the tool still in hand; then, unless the task is a test, the tool
	/// is used up (state 0) and leaves the inventory.
	/// </summary>
	private void ApplyTool(ApplyToolTask task, Tool tool)
	{
		task.Complete();
		if (task.isTest)
		{
			return;
		}
		tool.state = InvToolState.Broken;
		InventoryPanel panel = GenericPanel<InventoryPanel>.instance;
		// The task's handler may have put the tool down already.
		if (panel.activeTool == tool)
		{
			panel.DropActiveTool(false, true);
		}
		else
		{
			InventoryPanel.Reload(true);
		}
	}

	private void FindTool(FindToolTask task)
	{
		Tool tool = Tools.Have(task.toolName) ? Tools.Get(task.toolName) : Tools.Add(task.toolName);
		if (tool.pieces > 1)
		{
			tool.piecesFound += 1;
		}
		tool.flying = true;

		task.Complete();

		// The layer flies to the inventory and the zone hides.
		ToolFoundScreen.Show(task, delegate(ToolFoundScreen screen)
		{
			tool.flying = false;
			InventoryPanel.Reload(true);
		});
	}

	#endregion

	#region Hints

	public string lastHintedName
	{
		get;
		set;
	}

	/// <summary>
	/// A zone of this scene where something can be done now: first one where a tool of the
	/// inventory applies, then one with a tool to take or a trigger. Hinted zones take turns.
	/// </summary>
	public virtual Vector2? HintCandidate()
	{
		List<string> alive = Tools.GetAllAliveNames();
		List<GameElement> applyZones = new List<GameElement>();
		List<string> applyTools = new List<string>();
		List<GameElement> otherZones = new List<GameElement>();
		foreach (KeyValuePair<string, List<Task>> zoneTasks in m_activeTasks)
		{
			foreach (Task task in zoneTasks.Value)
			{
				GameElement zone = TriggerOf(task);
				if (task.complete || m_hintIgnoredTasks.Contains(task.name) || zone == null || !zone.visible || zone.ignoreMouse)
				{
					continue;
				}
				ApplyToolTask applyTask = task as ApplyToolTask;
				if (applyTask != null)
				{
					if (alive.Contains(applyTask.toolName) && !applyZones.Contains(zone))
					{
						applyZones.Add(zone);
						applyTools.Add(applyTask.toolName);
					}
				}
				else if (!otherZones.Contains(zone))
				{
					otherZones.Add(zone);
				}
			}
		}

		List<GameElement> candidates = applyZones.Count > 0 ? applyZones : otherZones;
		if (candidates.Count == 0)
		{
			return null;
		}
		GameElement target = candidates.Count == 1 ? candidates[0] : Randomizer.Select(candidates, zone => zone.name != lastHintedName);
		lastHintedName = target.name;
		if (candidates == applyZones)
		{
			// IngamePanel then shows the tool's slot in the inventory too.
			GameState.Set("is_applytooltask_hinted", applyTools[applyZones.IndexOf(target)]);
		}
		return target.transform.position;
	}

	/// <summary>
	/// This scene's own hint, else a waiting mini quest here (GlobalHint), else the link toward the
	/// nearest scene with something to do (IngamePanel then marks that link).
	/// </summary>
	public virtual Vector2? GlobalHintCandidate()
	{
		Vector2? local = HintCandidate();
		if (local != null)
		{
			return local;
		}

		GlobalHint.CollectSceneInfo(this);

		string questZone = GlobalHint.ReadyMiniQuestZone(name);
		if (questZone != null)
		{
			GameObject target = this.GetChild(questZone);
			if (target != null)
			{
				lastHintedName = questZone;
				return target.transform.position;
			}
		}

		string portalZone = GlobalHint.FindPortalToWork(name);
		if (portalZone != null)
		{
			foreach (ActiveZone portal in m_portals.Values)
			{
				if (portal.name == portalZone)
				{
					GameState.Set("is_transition_hinted", true);
					GameState.Set("is_portal_hinted", portal.name);
					lastHintedName = portal.name;
					return portal.transform.position;
				}
			}
		}
		return null;
	}

	#endregion

	#region Scrolling

	/// <summary>
	/// True for a location wider than the screen while it is not scrolling.
	/// </summary>
	public bool scrolled
	{
		get { return m_scrolled; }
		set { m_scrolled = value; }
	}

	public float scrollLeftDistance
	{
		get { return m_scrollLeftDistance; }
	}

	public float scrollRightDistance
	{
		get { return m_scrollRightDistance; }
	}

	/// <summary>
	/// Scrolls so that the point (in world coordinates) comes to the middle of the screen, as far
	/// as the scroll range allows; a negative time takes the default second.
	/// </summary>
	public void ScrollTo(Vector2 pos, float time)
	{
		if (!m_scrolled)
		{
			return;
		}
		float target = App.ScreenWidth / 2.0f - (pos.x - x);
		target = Mathf.Clamp(target, -m_scrollRightDistance, m_scrollLeftDistance);
		if (target == x)
		{
			return;
		}
		if (time < 0)
		{
			time = c_scrollTime;
		}
		m_scrolled = false;
		RunAction(Actions.Sequence.Create(
			Actions.EaseOut.Create(Actions.MoveBy.Create(time, new Vector3(target - x, 0, 0)), 2),
			Actions.CallFunc.Create(delegate() { m_scrolled = true; })));
	}

	#endregion

	#region Postcards and diary

	/// <summary>
	/// Shows the chapter's first diary page (prefab "diary/" + chapter + "_1") as a postcard.
	/// </summary>
	protected void ShowPostCard(string chapter, Action onClose)
	{
		GameObject go = (GameObject)Object.Instantiate(Resources.Load("diary/" + chapter + "_1"));
		go.name = chapter;
		GameElement card = go.GetComponent<GameElement>();
		if (card == null)
		{
			card = go.AddComponent<GameElement>();
		}
		ShowPostCard(card, onClose);
	}

	/// <summary>
	/// The postcard in front of the faded scene; a click on it or the fade closes it and calls
	/// onClose.
	/// </summary>
	protected virtual void ShowPostCard(GameElement postcard, Action onClose)
	{
		ClosePostCard(null);

		m_postCard = postcard;
		m_postCardOnClose = onClose;
		postcard.transform.parent = transform;
		Vector3 fadePos = m_fade.transform.localPosition;
		postcard.transform.localPosition = new Vector3(fadePos.x, fadePos.y, fadePos.z - 5);
		SetLayer(postcard.transform, m_fade.gameObject.layer);
		postcard.onMouseClick += delegate(MouseResponder r) { ClosePostCard(null); };
		postcard.Show();

		m_fade.Show();
		m_fade.opacity = c_postCardFade;
	}

	/// <summary>
	/// Closes the postcard on show, if any, calling its onClose. onClosed is the caller's follow-up;
	/// the only caller (IngamePanel, before a hint) has none and passes null.
	/// </summary>
	public void ClosePostCard(Action onClosed)
	{
		if (m_postCard != null)
		{
			GameElement card = m_postCard;
			Action onClose = m_postCardOnClose;
			m_postCard = null;
			m_postCardOnClose = null;
			m_fade.Hide();
			card.Destroy();
			if (onClose != null)
			{
				onClose();
			}
		}
	}

	/// <summary>
	/// The chapter goes into the diary (Journal.FindChapter) and the page flies to the diary button.
	/// </summary>
	protected void FlyToDiary(GameElement page, string chapter, Action onFinish = null)
	{
		Profiles.current.journal.FindChapter(chapter);
		Vector3 target = IngamePanel.instance.diaryZone.transform.position;
		target.z = -5750;
		ToolFoundScreen.FlyToPanel(page, c_flyToDiaryTime, target, delegate(ToolFoundScreen screen)
		{
			if (onFinish != null)
			{
				onFinish();
			}
		});
	}

	private static void SetLayer(Transform t, int layer)
	{
		t.gameObject.layer = layer;
		foreach (Transform child in t)
		{
			SetLayer(child, layer);
		}
	}

	#endregion

	#region Effects

	/// <summary>
	/// Every minDelay..maxDelay seconds after the last one ends, one of the animations, picked at
	/// random, plays from its start.
	/// </summary>
	protected void PlayRandomAnimation(float minDelay, float maxDelay, params CompositionSequence[] anims)
	{
		AddTimer(Randomizer.Float(minDelay, maxDelay), delegate(Timer timer)
		{
			CompositionSequence anim = anims[Randomizer.Int(0, anims.Length - 1)];
			anim.Rewind(false);
			anim.ShowAndPlay();
			AddTimer(anim.duration, delegate(Timer t) { PlayRandomAnimation(minDelay, maxDelay, anims); });
		});
	}

	/// <summary>
	/// A sparkle (prefab "particles/attraction_star") on the target to draw the eye.
	/// </summary>
	protected void AddAttractionStar(GameElement target)
	{
		GameObject go = (GameObject)Object.Instantiate(Resources.Load("particles/attraction_star"));
		go.transform.parent = target.transform;
		go.transform.localPosition = new Vector3(0, 0, -1);
		Sparkle sparkle = go.GetComponent<Sparkle>();
		if (sparkle == null)
		{
			sparkle = go.AddComponent<Sparkle>();
		}
		CorrectSparkle(sparkle);
	}

	/// <summary>
	/// Puts a sparkle on the scene's layer (a close-up moves it to its own).
	/// </summary>
	public virtual void CorrectSparkle(Sparkle sparkle)
	{
		sparkle.gameObject.layer = gameObject.layer;
	}

	/// <summary>
	/// Scales a zoomed-in scene (ZoomedScreen) back to normal, over a short time when animated.
	/// </summary>
	public void ZoomOut(bool animated)
	{
		ZoomOutIn(animated ? c_zoomOutTime : 0);
	}

	/// <summary>
	/// Zooms out, then calls onFinish.
	/// </summary>
	public void ZoomOut(Action onFinish)
	{
		float time = ZoomOutIn(c_zoomOutTime);
		if (onFinish == null)
		{
			return;
		}
		if (time > 0)
		{
			AddTimer(time, delegate(Timer t) { onFinish(); });
		}
		else
		{
			onFinish();
		}
	}

	private float ZoomOutIn(float time)
	{
		ZoomedScreen zoomed = GetComponent<ZoomedScreen>();
		if (zoomed == null || scale.x <= 1.0f)
		{
			return 0;
		}
		if (time <= 0)
		{
			scale = Vector2.one;
			return 0;
		}
		return zoomed.ZoomToMinScale(time);
	}

	#endregion
}
