using System.Collections.Generic;

/// <summary>
/// A screen's sound names: maps a sound key used in code to its resource name. In Unity the
/// inspector filled it; a key with no entry is its own resource name.
/// </summary>
[System.Serializable]
public class SoudList
{
	Dictionary<string, string> m_names = new Dictionary<string, string>();

	public string this[string key]
	{
		get
		{
			string name;
			if (m_names.TryGetValue(key, out name))
				return name;
			return key;
		}
		set { m_names[key] = value; }
	}
}
