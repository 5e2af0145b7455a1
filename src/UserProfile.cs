using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

/// <summary>
/// One player's profile: name, the level to continue at, options, diary (Journal) and game flags
/// (the GameState table while this profile is current). Saved as one XML file in
/// Profiles.GetSavePath():
/// <Profile name=".." lastLevel=".."><Options fullScreen="true" gameType="-1"/><Journal .../>
/// <GameState><State key=".." type="bool|int|float|string" value=".."/>...</GameState></Profile>
/// </summary>
public class UserProfile
{
	/// <summary>
	/// Options the player chose. gameType is a GameType constant, -1 until a mode is chosen.
	/// </summary>
	public class Options
	{
		public bool fullScreen = true;
		public int gameType = -1;
	}

	/// <summary>
	/// Beholder eye numbers of the levels that name them (passed to Beholder.AddBeholderEye).
	/// </summary>
	public static class BeholderRoom
	{
		public const int m_27_01_dump_1 = 74;
		public const int m_27_02_dump_2 = 75;
		public const int m_27_03_dump_3 = 76;
		public const int m_27_04_dump_4 = 77;
		public const int m_27_05_ice_cream = 78;
		public const int m_28_01_entrance = 79;
		public const int m_28_03_entrance_top = 81;
	}

	string m_name;
	string m_lastLevel = string.Empty;
	Options m_options = new Options();
	Journal m_journal = new Journal();
	Dictionary<string, object> m_gameStates = new Dictionary<string, object>();

	public UserProfile(string name)
	{
		m_name = name;
	}

	public string name
	{
		get { return m_name; }
	}

	public string lastLevel
	{
		get { return m_lastLevel; }
		set { m_lastLevel = value; }
	}

	public Options options
	{
		get { return m_options; }
	}

	public Journal journal
	{
		get { return m_journal; }
	}

	/// <summary>
	/// This profile's game flags; GameState reads and writes them while the profile is current.
	/// </summary>
	public Dictionary<string, object> gameStates
	{
		get { return m_gameStates; }
	}

	/// <summary>
	/// File name of this profile in the save folder: the name with characters a file name cannot
	/// hold replaced by '_', plus ".profile".
	/// </summary>
	public string fileName
	{
		get
		{
			string file = m_name;
			foreach (char c in Path.GetInvalidFileNameChars())
				file = file.Replace(c, '_');
			return file + FILE_EXTENSION;
		}
	}

	public const string FILE_EXTENSION = ".profile";

	/// <summary>
	/// Takes the tool out of the player's inventory.
	/// </summary>
	public void RemoveTool(string toolName)
	{
		Tools.Remove(toolName);
	}

	public void Save()
	{
		// The hints left and the timer's time left go with the saved progress; IngamePanel and
		// TimerScale read them back when they start.
		if (this == Profiles.current)
		{
			if (IngamePanel.instance != null)
				GameState.Set("hints_left", (float)IngamePanel.instance.hintsCount);
			if (GenericPanel<TimerScale>.instance != null)
				GameState.Set("time_left", GenericPanel<TimerScale>.instance.time);
		}
		string path = Path.Combine(Profiles.GetSavePath(), fileName);
		XmlWriterSettings settings = new XmlWriterSettings();
		settings.Indent = true;
		settings.Encoding = new UTF8Encoding(false);
		using (XmlWriter writer = XmlWriter.Create(path, settings))
		{
			writer.WriteStartDocument();
			writer.WriteStartElement("Profile");
			writer.WriteAttributeString("name", m_name);
			writer.WriteAttributeString("lastLevel", m_lastLevel);

			writer.WriteStartElement("Options");
			writer.WriteAttributeString("fullScreen", m_options.fullScreen ? "true" : "false");
			writer.WriteAttributeString("gameType", m_options.gameType.ToString());
			writer.WriteEndElement();

			m_journal.Save(writer);

			writer.WriteStartElement("GameState");
			GameState.WriteStates(writer, m_gameStates);
			writer.WriteEndElement();

			writer.WriteEndElement();
			writer.WriteEndDocument();
		}
	}

	/// <summary>
	/// Reads a profile file written by Save. Throws when the file is not a readable profile.
	/// </summary>
	public static UserProfile Read(string path)
	{
		XmlDocument doc = new XmlDocument();
		doc.XmlResolver = null;
		doc.Load(path);
		XmlNode root = doc.SelectSingleNode("Profile");
		if (root == null)
			throw new XmlException("no Profile element in " + path);
		string name = XMLTools.GetAttributeString(root, "name");
		if (name.Length == 0)
			throw new XmlException("profile without a name in " + path);

		UserProfile profile = new UserProfile(name);
		profile.m_lastLevel = XMLTools.GetAttributeString(root, "lastLevel");

		XmlNode options = root.SelectSingleNode("Options");
		if (options != null)
		{
			profile.m_options.fullScreen = bool.Parse(XMLTools.GetAttributeString(options, "fullScreen"));
			profile.m_options.gameType = int.Parse(XMLTools.GetAttributeString(options, "gameType"));
		}

		profile.m_journal.Load(root);

		XmlNode states = root.SelectSingleNode("GameState");
		if (states != null)
			GameState.ReadStates(states, profile.m_gameStates);

		return profile;
	}
}
