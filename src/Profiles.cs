using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using UnityEngine;

/// <summary>
/// The player profiles and the current one. Everything lives in the save folder
/// (GetSavePath(): <dataPath>/../save): one "<name>.profile" file per profile (see UserProfile)
/// and "profiles.xml" (<Profiles current="name"/>) naming the current profile.
/// </summary>
public static class Profiles
{
	const string INDEX_FILE_NAME = "profiles.xml";

	static UserProfile s_current = null;
	static List<UserProfile> s_all = new List<UserProfile>();

	/// <summary>
	/// Names (file names without extension) of profile files that could not be read by Load.
	/// </summary>
	public static List<string> corruptProfiles = new List<string>();

	public static UserProfile current
	{
		get { return s_current; }
		set { s_current = value; }
	}

	public static List<UserProfile> all
	{
		get { return s_all; }
	}

	/// <summary>
	/// The save folder, created when missing.
	/// </summary>
	public static string GetSavePath()
	{
		string path = Path.GetFullPath(Path.Combine(Path.Combine(Application.dataPath, ".."), "save"));
		if (!Directory.Exists(path))
			Directory.CreateDirectory(path);
		return path;
	}

	/// <summary>
	/// Adds a profile with this name (or takes the one that has it) and makes it current on request.
	/// </summary>
	public static UserProfile AddProfile(string name, bool makeCurrent)
	{
		UserProfile profile = Find(name);
		if (profile == null)
		{
			profile = new UserProfile(name);
			s_all.Add(profile);
		}
		if (makeCurrent)
			s_current = profile;
		return profile;
	}

	/// <summary>
	/// Deletes the profile and its file. When it was current, the first remaining profile (or none)
	/// becomes current.
	/// </summary>
	public static void Remove(UserProfile profile)
	{
		s_all.Remove(profile);
		string path = Path.Combine(GetSavePath(), profile.fileName);
		if (File.Exists(path))
			File.Delete(path);
		if (s_current == profile)
			s_current = s_all.Count > 0 ? s_all[0] : null;
		SaveIndex();
	}

	/// <summary>
	/// Applies the current profile's options to the app (window mode).
	/// </summary>
	public static void ApplyCurrent()
	{
		if (s_current == null)
			return;
		App.SetFullscreen(s_current.options.fullScreen);
	}

	/// <summary>
	/// Reads every profile file of the save folder and the current profile's name. Unreadable files
	/// go to corruptProfiles. False when no profile was read.
	/// </summary>
	public static bool Load()
	{
		s_all.Clear();
		s_current = null;
		string folder = GetSavePath();
		string[] files = Directory.GetFiles(folder, "*" + UserProfile.FILE_EXTENSION);
		System.Array.Sort(files);
		foreach (string file in files)
		{
			try
			{
				UserProfile profile = UserProfile.Read(file);
				if (Find(profile.name) == null)
					s_all.Add(profile);
			}
			catch (System.Exception e)
			{
				Debug.LogWarning("cannot read profile " + file + ": " + e.Message);
				string name = Path.GetFileNameWithoutExtension(file);
				if (!corruptProfiles.Contains(name))
					corruptProfiles.Add(name);
			}
		}

		string currentName = ReadCurrentName(Path.Combine(folder, INDEX_FILE_NAME));
		if (currentName != null)
			s_current = Find(currentName);
		if (s_current == null && s_all.Count > 0)
			s_current = s_all[0];
		return s_current != null;
	}

	/// <summary>
	/// Writes every profile and the current profile's name.
	/// </summary>
	public static void Save()
	{
		foreach (UserProfile profile in s_all)
			profile.Save();
		SaveIndex();
	}

	static UserProfile Find(string name)
	{
		foreach (UserProfile profile in s_all)
		{
			if (profile.name == name)
				return profile;
		}
		return null;
	}

	static string ReadCurrentName(string path)
	{
		if (!File.Exists(path))
			return null;
		try
		{
			XmlDocument doc = new XmlDocument();
			doc.XmlResolver = null;
			doc.Load(path);
			XmlNode root = doc.SelectSingleNode("Profiles");
			return root != null ? XMLTools.GetAttributeString(root, "current") : null;
		}
		catch (System.Exception e)
		{
			Debug.LogWarning("cannot read " + path + ": " + e.Message);
			return null;
		}
	}

	static void SaveIndex()
	{
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.Indent = true;
		settings.Encoding = new UTF8Encoding(false);
		using (XmlWriter writer = XmlWriter.Create(Path.Combine(GetSavePath(), INDEX_FILE_NAME), settings))
		{
			writer.WriteStartElement("Profiles");
			writer.WriteAttributeString("current", s_current != null ? s_current.name : string.Empty);
			writer.WriteEndElement();
		}
	}
}
