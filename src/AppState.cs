using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using UnityEngine;

/// <summary>
/// App-wide flags shared by all profiles (e.g. "HD_TEXTURE_STATE_IS_"), kept in
/// "app_state.xml" in the save folder (Profiles.GetSavePath()) as
/// <AppState><State key=".." type="bool|int|float|string" value=".."/>...</AppState>.
/// Set and Reset write the file at once.
/// </summary>
public static class AppState
{
	const string FILE_NAME = "app_state.xml";

	static Dictionary<string, object> s_states = new Dictionary<string, object>();

	static string filePath
	{
		get { return Path.Combine(Profiles.GetSavePath(), FILE_NAME); }
	}

	/// <summary>
	/// Reads the flags from the file; a missing or unreadable file leaves none.
	/// </summary>
	public static void Load()
	{
		s_states.Clear();
		string path = filePath;
		if (!File.Exists(path))
			return;
		try
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(path);
			XmlNode root = doc.SelectSingleNode("AppState");
			if (root != null)
				GameState.ReadStates(root, s_states);
		}
		catch (System.Exception e)
		{
			s_states.Clear();
			Debug.LogWarning("cannot read " + path + ": " + e.Message);
		}
	}

	public static void Reset()
	{
		s_states.Clear();
		Save();
	}

	public static void Set(string key, object value)
	{
		s_states[key] = value;
		Save();
	}

	static void Save()
	{
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.Indent = true;
		settings.Encoding = new UTF8Encoding(false);
		using (XmlWriter writer = XmlWriter.Create(filePath, settings))
		{
			writer.WriteStartElement("AppState");
			GameState.WriteStates(writer, s_states);
			writer.WriteEndElement();
		}
	}
}
