using System.Collections.Generic;

/// <summary>
/// What the hint needs to know about scenes other than the current one. Scenes register their mini
/// quests (a zone that needs the player while a GameState flag is up); each scene, when left,
/// records its links (PortalsInfo) and its tool tasks (ApplyToolTasksInfo). With that, a scene
/// with nothing to hint itself points at the link that leads toward the nearest scene where a
/// mini quest waits or a tool in the inventory can be applied (Scene.GlobalHintCandidate).
/// </summary>
public static class GlobalHint
{
	private static Dictionary<string, List<MiniQuestsInfo>> s_miniQuests = new Dictionary<string, List<MiniQuestsInfo>>();
	private static HashSet<string> s_readOnceStates = new HashSet<string>();
	private static Dictionary<string, List<PortalsInfo>> s_portals = new Dictionary<string, List<PortalsInfo>>();
	private static Dictionary<string, List<ApplyToolTasksInfo>> s_applyToolTasks = new Dictionary<string, List<ApplyToolTasksInfo>>();
	private static HashSet<string> s_visitedCandidates = new HashSet<string>();

	/// <summary>
	/// The game-info collecting run (every scene loaded once to fill the tables) is not part of
	/// this build, so this stays false: scenes behave as in play.
	/// </summary>
	public static bool NeedCollectGameInfo
	{
		get { return false; }
	}

	/// <summary>
	/// True once any scene has recorded its links, so a search over scenes can find something.
	/// </summary>
	public static bool Available
	{
		get { return s_portals.Count > 0; }
	}

	public static void RegisterMiniQuestInfo(string scene, string zone, string state)
	{
		RegisterMiniQuestInfo(scene, zone, state, false);
	}

	/// <summary>
	/// The zone of the scene needs the player while the GameState flag state is set (and not
	/// false). A readOnce flag is cleared once the hint has pointed at the zone.
	/// </summary>
	public static void RegisterMiniQuestInfo(string scene, string zone, string state, bool readOnce)
	{
		List<MiniQuestsInfo> list = ListOf(s_miniQuests, scene);
		list.RemoveAll(info => info.objectName == zone && info.readyStateName == state);
		MiniQuestsInfo quest = new MiniQuestsInfo();
		quest.objectName = zone;
		quest.readyStateName = state;
		quest.readyStateValue = true;
		list.Add(quest);
		if (readOnce)
		{
			s_readOnceStates.Add(state);
		}
	}

	public static void ClearVisitedCandidates()
	{
		s_visitedCandidates.Clear();
	}

	/// <summary>
	/// Records the scene's links and tool tasks as they are now.
	/// </summary>
	internal static void CollectSceneInfo(Scene scene)
	{
		List<PortalsInfo> portals = new List<PortalsInfo>();
		foreach (KeyValuePair<string, ActiveZone> link in scene.portals)
		{
			PortalsInfo info = new PortalsInfo();
			info.levelName = link.Key;
			info.zoneName = link.Value.name;
			info.available = link.Value.visible && !link.Value.ignoreMouse &&
				!GameState.Has(link.Key + "_disabled");
			portals.Add(info);
		}
		s_portals[scene.name] = portals;

		List<ApplyToolTasksInfo> tasks = new List<ApplyToolTasksInfo>();
		foreach (KeyValuePair<string, List<Task>> zone in scene.activeTasks)
		{
			foreach (Task task in zone.Value)
			{
				ApplyToolTask applyTask = task as ApplyToolTask;
				if (applyTask != null)
				{
					ApplyToolTasksInfo info = new ApplyToolTasksInfo();
					info.zoneName = zone.Key;
					info.toolName = applyTask.toolName;
					info.available = !applyTask.complete;
					tasks.Add(info);
				}
			}
		}
		s_applyToolTasks[scene.name] = tasks;
	}

	/// <summary>
	/// The zone of a mini quest of the scene that waits now, or null. A read-once flag is cleared.
	/// </summary>
	internal static string ReadyMiniQuestZone(string scene)
	{
		List<MiniQuestsInfo> list;
		if (!s_miniQuests.TryGetValue(scene, out list))
		{
			return null;
		}
		foreach (MiniQuestsInfo quest in list)
		{
			if (IsReady(quest))
			{
				if (s_readOnceStates.Contains(quest.readyStateName))
				{
					GameState.Remove(quest.readyStateName);
				}
				return quest.objectName;
			}
		}
		return null;
	}

	/// <summary>
	/// Breadth-first over the recorded links from the scene: the name of the link zone in the scene
	/// that starts the way to the nearest other scene with work, or null.
	/// </summary>
	internal static string FindPortalToWork(string scene)
	{
		s_visitedCandidates.Add(scene);
		Queue<KeyValuePair<string, string>> queue = new Queue<KeyValuePair<string, string>>();
		foreach (PortalsInfo portal in Links(scene))
		{
			if (s_visitedCandidates.Add(portal.levelName))
			{
				queue.Enqueue(new KeyValuePair<string, string>(portal.levelName, portal.zoneName));
			}
		}
		while (queue.Count > 0)
		{
			KeyValuePair<string, string> step = queue.Dequeue();
			if (HasWork(step.Key))
			{
				return step.Value;
			}
			foreach (PortalsInfo portal in Links(step.Key))
			{
				if (s_visitedCandidates.Add(portal.levelName))
				{
					queue.Enqueue(new KeyValuePair<string, string>(portal.levelName, step.Value));
				}
			}
		}
		return null;
	}

	private static IEnumerable<PortalsInfo> Links(string scene)
	{
		List<PortalsInfo> portals;
		if (s_portals.TryGetValue(scene, out portals))
		{
			foreach (PortalsInfo portal in portals)
			{
				if (portal.available)
				{
					yield return portal;
				}
			}
		}
	}

	private static bool HasWork(string scene)
	{
		List<MiniQuestsInfo> quests;
		if (s_miniQuests.TryGetValue(scene, out quests))
		{
			foreach (MiniQuestsInfo quest in quests)
			{
				if (IsReady(quest))
				{
					return true;
				}
			}
		}
		List<ApplyToolTasksInfo> tasks;
		if (s_applyToolTasks.TryGetValue(scene, out tasks))
		{
			List<string> alive = Tools.GetAllAliveNames();
			foreach (ApplyToolTasksInfo task in tasks)
			{
				if (task.available && alive.Contains(task.toolName))
				{
					return true;
				}
			}
		}
		return false;
	}

	private static bool IsReady(MiniQuestsInfo quest)
	{
		object value = GameState.Get(quest.readyStateName, null);
		if (value == null)
		{
			return false;
		}
		return !(value is bool) || (bool)value == quest.readyStateValue;
	}

	private static List<T> ListOf<T>(Dictionary<string, List<T>> table, string scene)
	{
		List<T> list;
		if (!table.TryGetValue(scene, out list))
		{
			list = new List<T>();
			table.Add(scene, list);
		}
		return list;
	}
}
