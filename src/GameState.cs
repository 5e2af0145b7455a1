using System.Collections.Generic;
using System.Globalization;
using System.Xml;

/// <summary>
/// The game flags of the current profile (Profiles.current): key -> bool, int, float or string.
/// With no current profile the flags live in a loose table that is never saved.
/// The profile file keeps them, each with its type (see WriteStates / ReadStates).
/// </summary>
public static class GameState
{
	static Dictionary<string, object> s_loose = new Dictionary<string, object>();

	static Dictionary<string, object> states
	{
		get { return Profiles.current != null ? Profiles.current.gameStates : s_loose; }
	}

	public static object Get(string key)
	{
		return Get(key, null);
	}

	/// <summary>
	/// The stored value, or def when the key is not set.
	/// </summary>
	public static object Get(string key, object def)
	{
		object value;
		if (states.TryGetValue(key, out value))
			return value;
		return def;
	}

	public static Dictionary<string, object> GetAll()
	{
		return states;
	}

	public static bool Has(string key)
	{
		return states.ContainsKey(key);
	}

	public static void Remove(string key)
	{
		states.Remove(key);
	}

	public static void Reset()
	{
		states.Clear();
	}

	public static void Set(string key, object value)
	{
		states[key] = value;
	}

	public static void Set(string key)
	{
		Set(key, true);
	}

	/// <summary>
	/// Sets the key only when it is not set yet; true when it was set now.
	/// </summary>
	public static bool SetIfNot(string key, object value)
	{
		if (Has(key))
			return false;
		Set(key, value);
		return true;
	}

	public static bool SetIfNot(string key)
	{
		return SetIfNot(key, true);
	}

	/// <summary>
	/// Writes `<State key=".." type="bool|int|float|string" value=".."/>` elements, one per entry.
	/// Values of any other type are written as their string form.
	/// </summary>
	public static void WriteStates(XmlWriter writer, Dictionary<string, object> values)
	{
		foreach (KeyValuePair<string, object> pair in values)
		{
			string type;
			string text;
			if (pair.Value is bool)
			{
				type = "bool";
				text = (bool)pair.Value ? "true" : "false";
			}
			else if (pair.Value is int)
			{
				type = "int";
				text = ((int)pair.Value).ToString(CultureInfo.InvariantCulture);
			}
			else if (pair.Value is float)
			{
				type = "float";
				text = ((float)pair.Value).ToString("R", CultureInfo.InvariantCulture);
			}
			else
			{
				type = "string";
				text = pair.Value != null ? pair.Value.ToString() : string.Empty;
			}
			writer.WriteStartElement("State");
			writer.WriteAttributeString("key", pair.Key);
			writer.WriteAttributeString("type", type);
			writer.WriteAttributeString("value", text);
			writer.WriteEndElement();
		}
	}

	/// <summary>
	/// Reads the State child elements of node into values. A bad type or number throws.
	/// </summary>
	public static void ReadStates(XmlNode node, Dictionary<string, object> values)
	{
		foreach (XmlNode child in node.SelectNodes("State"))
		{
			string key = XMLTools.GetAttributeString(child, "key");
			string type = XMLTools.GetAttributeString(child, "type");
			string text = XMLTools.GetAttributeString(child, "value");
			object value;
			switch (type)
			{
				case "bool": value = bool.Parse(text); break;
				case "int": value = int.Parse(text, CultureInfo.InvariantCulture); break;
				case "float": value = float.Parse(text, CultureInfo.InvariantCulture); break;
				case "string": value = text; break;
				default: throw new XmlException("unknown state type '" + type + "' for " + key);
			}
			values[key] = value;
		}
	}
}
