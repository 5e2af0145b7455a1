using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using UnityEngine;

/// <summary>
/// A key/value table of strings. Text form, one entry a line: `key = value`; blank lines and lines
/// starting with '#' or ';' are skipped, `\n` in a value is a line break. XML form (a table node of
/// localization.xml): child elements `<string key="KEY">value</string>`.
/// Keys keep the order they were read in.
/// </summary>
public class StringTable
{
	Dictionary<string, string> m_strings = new Dictionary<string, string>();

	public Dictionary<string, string>.KeyCollection keys
	{
		get { return m_strings.Keys; }
	}

	public string this[string key]
	{
		get { return GetString(key); }
	}

	/// <summary>
	/// The value, or string.Empty for a missing key.
	/// </summary>
	public string GetString(string key)
	{
		string value;
		if (m_strings.TryGetValue(key, out value))
			return value;
		return string.Empty;
	}

	public bool HasString(string key)
	{
		return m_strings.ContainsKey(key);
	}

	public void SetString(string key, string value)
	{
		m_strings[key] = value;
	}

	public void Load(string path)
	{
		Parse(File.ReadAllText(path));
	}

	public void Load(TextAsset asset)
	{
		Parse(asset.text);
	}

	public void Load(XmlNode node)
	{
		foreach (XmlNode child in node.ChildNodes)
		{
			if (child.NodeType != XmlNodeType.Element)
				continue;
			string key = XMLTools.GetAttributeString(child, "key");
			if (key.Length > 0)
				m_strings[key] = child.InnerText;
		}
	}

	/// <summary>
	/// Writes the table in text form. overwrite false appends to an existing file.
	/// </summary>
	public void Save(string path, bool overwrite, Encoding encoding)
	{
		StringBuilder sb = new StringBuilder();
		foreach (KeyValuePair<string, string> pair in m_strings)
		{
			sb.Append(pair.Key).Append(" = ").Append(pair.Value.Replace("\r", "").Replace("\n", "\\n")).Append("\n");
		}
		if (overwrite)
			File.WriteAllText(path, sb.ToString(), encoding);
		else
			File.AppendAllText(path, sb.ToString(), encoding);
	}

	void Parse(string text)
	{
		string[] lines = text.Replace("\r", "").Split('\n');
		foreach (string raw in lines)
		{
			string line = raw.Trim();
			if (line.Length == 0 || line[0] == '#' || line[0] == ';')
				continue;
			int eq = line.IndexOf('=');
			if (eq <= 0)
				continue;
			string key = line.Substring(0, eq).Trim();
			string value = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
			m_strings[key] = value;
		}
	}
}
