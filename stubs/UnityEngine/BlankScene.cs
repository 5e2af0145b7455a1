// Part of the UnityEngine stand-in (no Unity counterpart): builds a level as a blank scene, since Unity scene files
// are not available. The root GameObject is named after the level (a "_shd_webp"/"_ssd_webp" suffix dropped) and
// carries the level's script class, found by name among the loaded MonoBehaviour classes (case ignored): the table
// below, then "Scene_" + level, PascalCase(level), PascalCase(level) + "Screen", the level name itself.
// Before any Awake, the script's serialized fields ([SerializeField], or public and not [NonSerialized]) that hold
// a GameObject or a Component and are null get a blank child object named after the field (without "m_"), with a
// component of the field's type; the components made that way get the same treatment once (one level deep).
// Null arrays and lists among those fields become empty, a null Font a blank font. Each blank child stands at its own place on a 17x9 grid
// over the 1920x1080 screen (z 0; past 153 the grid starts over; cells held by the blank children of scenes that
// stay standing are skipped) with a 100x100x1 BoxCollider, so it can be clicked. Then Awake runs for the whole
// scene: blank children first (deepest first), the level script last.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	internal static class BlankScene
	{
		static readonly Dictionary<string, string> s_classes = new Dictionary<string, string>
		{
			{ "inventory_panel_small", "InventoryPanel" },
			{ "newProfile", "NewProfileDialog" },
			{ "08_dreamworld_2_green", "Scene_08_dremworld_2_green" },
			{ "14_zoom_aqualung", "Scene_14_aqualung" },
			{ "26_zoom_cap", "Scvene_26_zoom_cap" },
		};

		// Objects a level's scene holds beside its root script: a child named after the class, carrying it, with its
		// fields filled like the root's (the mini-game panel and the timer bar sit in the in-game panel's scene: the
		// in-game menu and the shop call TimerScale's instance unchecked).
		static readonly Dictionary<string, string[]> s_held = new Dictionary<string, string[]>
		{
			{ "ingame_panel", new string[] { "MinigamePanel", "TimerScale" } },
		};

		// True while a scene is put together: AddComponent then leaves Awake for later.
		internal static bool building;

		// The scene roots built so far, in order (Host's `shown` lists what is under them).
		internal static List<GameObject> s_roots = new List<GameObject>();

		static int s_cell;

		// The grid cells taken by the blank children of each scene root, and those a level being built must leave
		// free: the cells of the roots that stay (panels, the location under a close-up), so that what stands in
		// front does not cover the new level's objects.
		static Dictionary<GameObject, List<int>> s_cells = new Dictionary<GameObject, List<int>>();
		static HashSet<int> s_busyCells = new HashSet<int>();

		internal static GameObject Build(string level)
		{
			foreach (string suffix in new string[] { "_shd_webp", "_ssd_webp" })
			{
				if (level.EndsWith(suffix))
				{
					level = level.Substring(0, level.Length - suffix.Length);
				}
			}
			s_roots.RemoveAll(r => r == null);
			Dictionary<GameObject, List<int>> cells = new Dictionary<GameObject, List<int>>();
			s_busyCells.Clear();
			foreach (GameObject standing in s_roots)
			{
				List<int> taken;
				if (s_cells.TryGetValue(standing, out taken))
				{
					cells[standing] = taken;
					if (!PlayerLoop.IsDestroyQueued(standing))
					{
						s_busyCells.UnionWith(taken);
					}
				}
			}
			GameObject root = new GameObject(level);
			s_roots.Add(root);
			cells[root] = new List<int>();
			s_cells = cells;
			s_cell = 0;
			Type script = FindScript(level);
			Component main = null;
			List<Component> made = new List<Component>();
			building = true;
			try
			{
				if (script == null)
				{
					Debug.Log("LoadLevel: no script class for level " + level);
				}
				else
				{
					main = root.AddComponent(script);
					FillFields(main, made);
					string[] held;
					if (s_held.TryGetValue(level, out held))
					{
						foreach (string className in held)
						{
							GameObject child = new GameObject(className);
							child.transform.parent = root.transform;
							Component c = child.AddComponent(FindScript(className));
							made.Add(c);
						}
					}
					int firstLevel = made.Count;
					for (int i = 0; i < firstLevel; i++)
					{
						FillFields(made[i], made);
					}
				}
				Host.RaiseLevelBuilt(root);
			}
			finally
			{
				building = false;
			}
			for (int i = made.Count - 1; i >= 0; i--)
			{
				Wake(made[i]);
			}
			Wake(main);
			root.AwakeNewHierarchy();
			return root;
		}

		static void Wake(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && !mb.m_destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.DoAwake();
			}
		}

		static Type FindScript(string level)
		{
			List<string> names = new List<string>();
			string mapped;
			if (s_classes.TryGetValue(level, out mapped))
			{
				names.Add(mapped);
			}
			string pascal = PascalCase(level);
			names.Add("Scene_" + level);
			names.Add(pascal);
			names.Add(pascal + "Screen");
			names.Add(level);
			Dictionary<string, Type> scripts = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try
				{
					types = assembly.GetTypes();
				}
				catch (ReflectionTypeLoadException e)
				{
					types = e.Types;
				}
				foreach (Type t in types)
				{
					if (t != null && !t.IsAbstract && !t.ContainsGenericParameters && t.IsSubclassOf(typeof(MonoBehaviour)) && !scripts.ContainsKey(t.Name))
					{
						scripts[t.Name] = t;
					}
				}
			}
			foreach (string name in names)
			{
				Type t;
				if (scripts.TryGetValue(name, out t))
				{
					return t;
				}
			}
			return null;
		}

		// "main_menu" -> "MainMenu".
		static string PascalCase(string level)
		{
			StringBuilder sb = new StringBuilder();
			foreach (string part in level.Split('_'))
			{
				if (part.Length > 0)
				{
					sb.Append(char.ToUpperInvariant(part[0])).Append(part.Substring(1));
				}
			}
			return sb.ToString();
		}

		static void FillFields(Component owner, List<Component> made)
		{
			for (Type t = owner.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)
						|| !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.GetValue(owner) != null)
					{
						continue;
					}
					Type ft = f.FieldType;
					if (ft.IsArray)
					{
						f.SetValue(owner, Array.CreateInstance(ft.GetElementType(), 0));
					}
					else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
					{
						f.SetValue(owner, Activator.CreateInstance(ft));
					}
					else if (ft == typeof(Font))
					{
						// A font asset the scene would reference (credits sets it on its labels).
						f.SetValue(owner, new Font(f.Name));
					}
					else if (ft == typeof(GameObject))
					{
						// A bare object is a container or a look-at point: it stands far behind the
						// screen centre, where a scene's own camera would aim.
						GameObject child = MakeChild(owner, f.Name);
						child.transform.position = new Vector3(960f, 540f, 10000f);
						f.SetValue(owner, child);
					}
					else if (ft == typeof(Camera))
					{
						// A scene's own camera frames the design screen as the main camera does, and
						// its near plane lies behind it, so it sees the content at z 0 wherever it
						// drifts along z.
						GameObject child = MakeChild(owner, f.Name);
						Object.DestroyImmediate(child.GetComponent<BoxCollider>());
						child.transform.position = new Vector3(960f, 540f, -10000f);
						Camera c = child.AddComponent<Camera>();
						c.orthographic = true;
						c.orthographicSize = 540f;
						c.nearClipPlane = -1000f;
						made.Add(c);
						f.SetValue(owner, c);
					}
					else if (typeof(Component).IsAssignableFrom(ft))
					{
						GameObject child = MakeChild(owner, f.Name);
						Component c = child.GetComponent(ft);
						if (c == null && !ft.IsAbstract)
						{
							c = child.AddComponent(ft);
							made.Add(c);
						}
						f.SetValue(owner, c);
					}
				}
			}
		}

		static GameObject MakeChild(Component owner, string fieldName)
		{
			GameObject child = new GameObject(fieldName.StartsWith("m_") ? fieldName.Substring(2) : fieldName);
			child.transform.parent = owner.transform;
			int cell = s_cell++ % 153;
			for (int i = 0; i < 153 && s_busyCells.Contains(cell); i++)
			{
				cell = s_cell++ % 153;
			}
			s_cells[owner.transform.root.gameObject].Add(cell);
			child.transform.position = new Vector3(56f + (cell % 17) * 113f, 1020f - (cell / 17) * 120f, 0f);
			child.AddComponent<BoxCollider>().size = new Vector3(100f, 100f, 1f);
			return child;
		}
	}
}
