using UnityEngine;

/// <summary>
/// A text element whose TextMesh shows a string of a localization table (Localization.GetString
/// with the element's key and table). Prefabs carry it with the key, the table and the width to
/// wrap to set in the scene; Create builds one from code. Build (re)reads the string, Autoalign
/// wraps it to the set width (and height, when one is set).
/// </summary>
public class LocalizedText : GameElement
{
	[SerializeField] private string m_key = string.Empty;
	[SerializeField] private string m_table = "common";
	[SerializeField] private float m_alignWidth = 0;
	[SerializeField] private float m_alignHeight = 0;

	public static LocalizedText Create(string key, string table)
	{
		GameObject go = new GameObject(key);
		go.AddComponent<TextMesh>();
		LocalizedText text = go.AddComponent<LocalizedText>();
		text.m_key = key;
		text.m_table = table;
		text.Build();
		return text;
	}

	public void Build()
	{
		GetComponent<TextMesh>().text = Localization.GetString(m_key, m_table);
	}

	public void Autoalign()
	{
		if (m_alignWidth <= 0)
		{
			return;
		}
		TextMesh tm = GetComponent<TextMesh>();
		if (m_alignHeight > 0)
		{
			tm.AlignWords(m_alignWidth, m_alignHeight);
		}
		else
		{
			tm.AlignWords(m_alignWidth);
		}
	}
}
