// Stand-in for UnityEngine.Application: the data folder (the host sets dataPath), Quit (the
// host's loop stops), OpenURL (prints the address), the log callback, and level loading. Unity scene files are not
// available: a level is built as a blank scene (see BlankScene) at the end of the frame that asked for it, or at the
// start of the next frame when asked outside one, as Unity does.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		class PendingLoad
		{
			public string level;
			public bool additive;
			public AsyncOperation operation;
		}

		internal static LogCallback s_logCallback;
		static List<PendingLoad> s_loads = new List<PendingLoad>();

		static Application()
		{
			dataPath = System.IO.Path.Combine(System.Environment.CurrentDirectory, "Data");
		}

		// Set by the host (a stand-in-only setter); until then "Data" in the current directory.
		public static string dataPath { get; set; }
		public static bool isEditor { get { return false; } }
		internal static bool quitRequested { get; set; }

		public static void Quit()
		{
			quitRequested = true;
		}

		public static void OpenURL(string url)
		{
			System.Console.WriteLine("OpenURL: " + url);
		}

		public static void RegisterLogCallback(LogCallback handler)
		{
			s_logCallback = handler;
		}

		// Destroys every root object not kept by DontDestroyOnLoad, then builds the level.
		public static void LoadLevel(string name)
		{
			Queue(name, false);
		}

		public static void LoadLevelAdditive(string name)
		{
			Queue(name, true);
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			return Queue(name, true);
		}

		static AsyncOperation Queue(string name, bool additive)
		{
			PendingLoad load = new PendingLoad();
			load.level = name;
			load.additive = additive;
			load.operation = new AsyncOperation();
			s_loads.Add(load);
			return load.operation;
		}

		// Builds the levels asked for so far; those asked for by the new scenes' Awake wait for the next call.
		internal static void ProcessLoads()
		{
			PendingLoad[] loads = s_loads.ToArray();
			s_loads.Clear();
			foreach (PendingLoad load in loads)
			{
				if (!load.additive)
				{
					foreach (GameObject go in GameObject.s_all.ToArray())
					{
						if (!go.m_destroyed && go.transform.parent == null && !go.m_dontDestroyOnLoad)
						{
							Object.DestroyImmediate(go);
						}
					}
				}
				try
				{
					BlankScene.Build(load.level);
				}
				catch (System.Exception e)
				{
					Debug.LogException(e);
				}
				load.operation.m_isDone = true;
			}
		}

		internal static void Reset()
		{
			s_loads.Clear();
			s_logCallback = null;
			quitRequested = false;
		}
	}
}
