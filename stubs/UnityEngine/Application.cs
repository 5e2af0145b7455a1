// Stand-in for UnityEngine.Application: the data folder (the host sets dataPath), Quit (the
// host's loop stops), OpenURL (prints the address), the log callback, and additive level loading. Unity scene files
// are not available: a level is built as a blank scene (see BlankScene) at the end of the frame that asked for it, or
// at the start of the next frame when asked outside one, as Unity does.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		internal static LogCallback s_logCallback;
		static List<string> s_loads = new List<string>();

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

		public static void LoadLevelAdditive(string name)
		{
			s_loads.Add(name);
		}

		// The game does not wait on the operation.
		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			s_loads.Add(name);
			return new AsyncOperation();
		}

		// Builds the levels asked for so far; those asked for by the new scenes' Awake wait for the next call.
		internal static void ProcessLoads()
		{
			string[] loads = s_loads.ToArray();
			s_loads.Clear();
			foreach (string level in loads)
			{
				try
				{
					BlankScene.Build(level);
				}
				catch (System.Exception e)
				{
					Debug.LogException(e);
				}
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
