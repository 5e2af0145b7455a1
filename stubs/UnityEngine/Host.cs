// Part of the UnityEngine stand-in (no Unity counterpart): what the host program uses to drive the engine. Step runs
// one frame of the player loop; the input calls set what UnityEngine.Input reports (a button or key change shows as
// Down/Up during the next frame only); Run reads commands line by line (see Run); Reset wipes every object and all
// engine state between tests. Mouse coordinates are design pixels (1920x1080), scaled to the screen's size.
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameStep = 1f / 30f;
		const float DesignWidth = 1920f;
		const float DesignHeight = 1080f;

		public static bool quitRequested { get { return Application.quitRequested; } }

		// Raised when a blank scene stands built, before its Awake calls: a test adds there the objects that the
		// level's scene would hold (pieces, slots, items).
		public static event Action<GameObject> levelBuilt;

		internal static void RaiseLevelBuilt(GameObject root)
		{
			if (levelBuilt != null)
			{
				levelBuilt(root);
			}
		}

		// The `Resources` folder itself.
		public static void SetResourcesFolder(string path)
		{
			Resources.folder = path;
		}

		// One frame of dt seconds; then this frame's input changes are cleared. A quit asked for in the frame sends
		// OnApplicationQuit at its end.
		public static void Step(float dt)
		{
			PlayerLoop.Step(dt);
			Input.ClearEdges();
			if (quitRequested)
			{
				SendQuit();
			}
		}

		// The game window losing (false) or getting back (true) the focus: OnApplicationFocus(focus) to every
		// behaviour, as Unity sends it.
		public static void Focus(bool focus)
		{
			PlayerLoop.SendToAll("OnApplicationFocus", focus);
		}

		static bool s_quitSent;

		// OnApplicationQuit to every behaviour, once.
		static void SendQuit()
		{
			if (!s_quitSent)
			{
				s_quitSent = true;
				PlayerLoop.SendToAll("OnApplicationQuit", null);
			}
		}

		// Frames at the fixed step for that long (at least one frame when seconds > 0); stops on Application.Quit.
		public static void Wait(float seconds)
		{
			Frames((int)Math.Ceiling(seconds / FrameStep - 0.001f));
		}

		public static void MouseMove(float x, float y)
		{
			Input.mousePosition = new Vector3(x * Screen.width / DesignWidth, y * Screen.height / DesignHeight, 0f);
		}

		public static void MouseButton(int button, bool down)
		{
			Input.SetMouseButton(button, down);
		}

		public static void Key(KeyCode key, bool down)
		{
			Input.SetKey(key, down);
		}

		// Text typed during the next frame (Input.inputString).
		public static void TypeChars(string text)
		{
			Input.inputString = text;
		}

		// Moves there, a frame; left button down, a frame; up, a frame; one more frame.
		public static void Click(float x, float y)
		{
			MouseMove(x, y);
			Frames(1);
			MouseButton(0, true);
			Frames(1);
			MouseButton(0, false);
			Frames(2);
		}

		// Clicks the first active object of that name at its collider's centre (its position if it has none),
		// seen through Camera.main; false if there is no such object.
		public static bool Click(string name)
		{
			GameObject go = GameObject.Find(name);
			if (go == null)
			{
				return false;
			}
			Collider c = go.GetComponent<Collider>();
			Vector3 world = c != null && c.enabled ? c.bounds.center : go.transform.position;
			Camera cam = Camera.main;
			if (cam != null && (cam.cullingMask & (1 << go.layer)) == 0)
			{
				// An object on a layer the main camera leaves out may be seen through a scene's own camera
				// whose picture fills the screen; one with a smaller picture (a close-up's window) shows it
				// where it stands.
				foreach (Object o in Object.FindObjectsOfType(typeof(Camera)))
				{
					Camera own = (Camera)o;
					if (own.enabled && (own.cullingMask & (1 << go.layer)) != 0
						&& (own.targetTexture == null || own.targetTexture.width >= Screen.width))
					{
						Vector3 v = own.WorldToViewportPoint(world);
						Click(v.x * DesignWidth, v.y * DesignHeight);
						return true;
					}
				}
			}
			Vector3 screen = cam != null ? cam.WorldToScreenPoint(world) : world;
			Click(screen.x * DesignWidth / Screen.width, screen.y * DesignHeight / Screen.height);
			return true;
		}

		// Key down for a frame, up for the next.
		public static void PressKey(KeyCode key)
		{
			Key(key, true);
			Frames(1);
			Key(key, false);
			Frames(1);
		}

		// Each character through Input.inputString for a frame, then Return.
		public static void TypeText(string text)
		{
			foreach (char ch in text)
			{
				TypeChars(ch.ToString());
				Frames(1);
			}
			PressKey(KeyCode.Return);
		}

		static void Frames(int count)
		{
			for (int i = 0; i < count && !quitRequested; i++)
			{
				Step(FrameStep);
			}
		}

		// Lines "root: name (x, y, z)" for every active object under the loaded scene roots that has an enabled
		// Renderer or Collider, with its world position.
		public static string Shown()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject root in BlankScene.s_roots)
			{
				if (root != null && root.activeInHierarchy)
				{
					AppendShown(sb, root.name, root);
				}
			}
			return sb.ToString();
		}

		static void AppendShown(StringBuilder sb, string rootName, GameObject go)
		{
			if (!go.activeInHierarchy)
			{
				return;
			}
			Renderer r = go.GetComponent<Renderer>();
			Collider c = go.GetComponent<Collider>();
			if ((r != null && r.enabled) || (c != null && c.enabled))
			{
				Vector3 p = go.transform.position;
				sb.AppendFormat(CultureInfo.InvariantCulture, "{0}: {1} ({2:0.##}, {3:0.##}, {4:0.##})\n", rootName, go.name, p.x, p.y, p.z);
			}
			foreach (Transform child in go.transform.m_children)
			{
				AppendShown(sb, rootName, child.gameObject);
			}
		}

		// The command loop: one command a line, until the input ends or the game quits.
		//   click X Y       left click at design pixels X,Y      click NAME   the same on the named object
		//   key NAME        a KeyCode pressed and released        type TEXT    characters, then Return
		//   wait SECONDS    frames at 1/30 s                      shown        the visible objects, by scene
		//   quit            Application.Quit                      # ...        a comment
		//   focus off|on    the window loses / gets back the focus
		// When the loop ends (quit, or the input ends as the window closes), OnApplicationQuit is sent.
		public static void Run(TextReader input)
		{
			string line;
			while (!quitRequested && (line = input.ReadLine()) != null)
			{
				line = line.Trim();
				if (line.Length == 0 || line.StartsWith("#"))
				{
					continue;
				}
				int space = line.IndexOf(' ');
				string command = space < 0 ? line : line.Substring(0, space);
				string arg = space < 0 ? "" : line.Substring(space + 1).Trim();
				switch (command)
				{
					case "click":
						string[] xy = arg.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
						float x;
						float y;
						if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
							&& float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
						{
							Click(x, y);
						}
						else if (!Click(arg))
						{
							System.Console.WriteLine("no object " + arg);
						}
						break;
					case "key":
						KeyCode key;
						try
						{
							key = (KeyCode)Enum.Parse(typeof(KeyCode), arg, true);
						}
						catch (ArgumentException)
						{
							System.Console.WriteLine("no key " + arg);
							break;
						}
						PressKey(key);
						break;
					case "type":
						TypeText(arg);
						break;
					case "wait":
						float seconds;
						if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
						{
							Wait(seconds);
						}
						else
						{
							System.Console.WriteLine("bad wait " + arg);
						}
						break;
					case "shown":
						System.Console.Write(Shown());
						break;
					case "quit":
						Application.Quit();
						break;
					case "focus":
						Focus(arg != "off");
						break;
					default:
						System.Console.WriteLine("unknown command " + line);
						break;
				}
			}
			SendQuit();
		}

		// Destroys every object and forgets all engine state (time, input, screen size, pending work, loaded assets,
		// log callback, quit); the data path and Resources folder stay.
		public static void Reset()
		{
			PlayerLoop.Reset();
			levelBuilt = null;
			s_quitSent = false;
			BlankScene.s_roots.Clear();
			Application.Reset();
			Resources.Reset();
			Time.Reset();
			Input.Reset();
			Screen.Reset();
		}
	}
}
