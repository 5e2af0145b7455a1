// Stand-in for UnityEngine.Resources: assets by path under the Resources folder (Host.SetResourcesFolder, or the
// first `Resources` folder found walking up from the current directory or the program's folder). A text file
// (.txt, the only kind the game's data has) comes back as a TextAsset. Art has no files here: a blank
// placeholder of the asked type is made instead (kept per path, like a loaded asset), so screens open.
// Without a type, the folder decides: fonts under "font/", prefabs under "particles/" and "diary/", a texture
// otherwise; a "tools_help/" prefab (one that would carry a JournalPicture) is null, which sends IngamePanel to its
// texture fallback. A placeholder prefab carries the game script its prefab holds where the game reads it (table
// below, class found by name among the loaded assemblies, as BlankScene finds a level's script).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static readonly Dictionary<string, string> s_prefabScripts = new Dictionary<string, string>
		{
			{ "particles/ho_trail", "ParticlesEmitter" },
		};
		static Dictionary<string, Object> s_loaded = new Dictionary<string, Object>();
		static string s_folder;

		internal static string folder
		{
			get
			{
				if (s_folder == null)
				{
					s_folder = FindFolder(Environment.CurrentDirectory) ?? FindFolder(AppDomain.CurrentDomain.BaseDirectory);
				}
				return s_folder;
			}
			set { s_folder = value; }
		}

		static string FindFolder(string start)
		{
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
			{
				string candidate = Path.Combine(d.FullName, "Resources");
				if (Directory.Exists(candidate))
				{
					return candidate;
				}
			}
			return null;
		}

		public static Object Load(string path)
		{
			string file = FindTextFile(path);
			if (file != null)
			{
				return Load(path, typeof(TextAsset));
			}
			string p = path.Replace('\\', '/').ToLowerInvariant();
			if (p.Contains("font/"))
			{
				return Load(path, typeof(Font));
			}
			if (p.StartsWith("particles/") || p.StartsWith("diary/"))
			{
				return Load(path, typeof(GameObject));
			}
			if (p.StartsWith("tools_help/") && !p.StartsWith("tools_help/texture/"))
			{
				return null;
			}
			return Load(path, typeof(Texture2D));
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.FullName + ":" + path.Replace('\\', '/').ToLowerInvariant();
			Object asset;
			if (s_loaded.TryGetValue(key, out asset) && asset != null)
			{
				return asset;
			}
			string file = FindTextFile(path);
			if (file != null && systemTypeInstance.IsAssignableFrom(typeof(TextAsset)))
			{
				asset = ReadText(file);
			}
			else
			{
				asset = Placeholder(systemTypeInstance, Path.GetFileName(path));
			}
			string script;
			if (asset is GameObject && s_prefabScripts.TryGetValue(path.Replace('\\', '/').ToLowerInvariant(), out script))
			{
				((GameObject)asset).AddComponent(ScriptNamed(script));
			}
			s_loaded[key] = asset;
			return asset;
		}

		// The text files in the folder and below it (by path order); the game asks for TextAssets only.
		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			List<Object> result = new List<Object>();
			string dir = folder == null ? null : Path.Combine(folder, path);
			if (dir != null && Directory.Exists(dir))
			{
				string[] files = Directory.GetFiles(dir, "*", SearchOption.AllDirectories);
				Array.Sort(files, StringComparer.Ordinal);
				foreach (string file in files)
				{
					if (IsText(file))
					{
						result.Add(ReadText(file));
					}
				}
			}
			return result.ToArray();
		}

		public static void UnloadUnusedAssets()
		{
		}

		static TextAsset ReadText(string file)
		{
			// UTF-8 unless a byte-order mark says otherwise; the mark is left out.
			TextAsset asset = new TextAsset(File.ReadAllText(file));
			asset.name = Path.GetFileNameWithoutExtension(file);
			return asset;
		}

		static bool IsText(string file)
		{
			return Path.GetExtension(file).ToLowerInvariant() == ".txt";
		}

		// The text file whose name without extension matches the path's last part (case ignored).
		static string FindTextFile(string path)
		{
			if (folder == null)
			{
				return null;
			}
			string dir = Path.Combine(folder, Path.GetDirectoryName(path) ?? "");
			if (!Directory.Exists(dir))
			{
				return null;
			}
			string wanted = Path.GetFileName(path);
			foreach (string file in Directory.GetFiles(dir))
			{
				if (IsText(file) && string.Equals(Path.GetFileNameWithoutExtension(file), wanted, StringComparison.OrdinalIgnoreCase))
				{
					return file;
				}
			}
			return null;
		}

		static Object Placeholder(Type type, string name)
		{
			Object asset;
			if (type == typeof(GameObject))
			{
				GameObject prefab = new GameObject(name);
				prefab.m_isAsset = true;
				GameObject.s_all.Remove(prefab);
				return prefab;
			}
			if (type == typeof(Texture2D))
			{
				asset = new Texture2D(1, 1);
			}
			else if (type == typeof(TextAsset))
			{
				asset = new TextAsset("");
			}
			else
			{
				asset = (Object)Activator.CreateInstance(type);
			}
			asset.name = name;
			return asset;
		}

		static Type ScriptNamed(string name)
		{
			foreach (System.Reflection.Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = assembly.GetType(name);
				if (t != null)
				{
					return t;
				}
			}
			throw new TypeLoadException("No script class " + name + " for a prefab");
		}

		internal static void Reset()
		{
			s_loaded.Clear();
		}
	}
}
