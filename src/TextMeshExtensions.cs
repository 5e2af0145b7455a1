using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// TextMesh helpers: word wrapping and the old text fades.
/// AlignWords breaks the text into lines no wider than a width in world units. Widths are
/// estimated, as the stand-in has no glyph metrics: a character is half an em wide (a CJK one a
/// whole em), an em being characterSize * fontSize / 10 world units (fontSize 0, the font's own
/// size, counts as 16) times the world scale. The text is cut into wrap units by LANG_PARSER,
/// which Localization sets by language: words for Latin scripts, single characters for Chinese
/// and Japanese.
/// </summary>
public static class TextMeshExtensions
{
	private const float c_defaultFontSize = 16;
	// Asian punctuation that may not open a line: it stays with the character before it.
	private const string c_closingPunctuation = "、。，．・：；！？）」』】〉》ー…,.!?:;)";

	private static Func<string, List<string>> s_langParser = DoParseLatin;
	// Each mesh's characterSize before AlignWords(width, height) first shrank it.
	private static ConditionalWeakTable<TextMesh, float[]> s_designedSizes = new ConditionalWeakTable<TextMesh, float[]>();

	public static Func<string, List<string>> LANG_PARSER
	{
		get { return s_langParser; }
		set { s_langParser = value; }
	}

	/// <summary>
	/// Words with the spaces after them; a line break is a unit of its own.
	/// </summary>
	public static List<string> DoParseLatin(string text)
	{
		List<string> units = new List<string>();
		string unit = string.Empty;
		foreach (char c in text)
		{
			if (c == '\n')
			{
				AddUnit(units, ref unit);
				units.Add("\n");
			}
			else if (c != ' ' && unit.Length > 0 && unit[unit.Length - 1] == ' ')
			{
				AddUnit(units, ref unit);
				unit = c.ToString();
			}
			else
			{
				unit += c;
			}
		}
		AddUnit(units, ref unit);
		return units;
	}

	/// <summary>
	/// Each wide character is a unit (closing punctuation stays with the one before); runs of
	/// narrow characters (Latin words, numbers) stay together as in DoParseLatin.
	/// </summary>
	public static List<string> DoParseAsian(string text)
	{
		List<string> units = new List<string>();
		string unit = string.Empty;
		foreach (char c in text)
		{
			if (c == '\n')
			{
				AddUnit(units, ref unit);
				units.Add("\n");
			}
			else if (c_closingPunctuation.IndexOf(c) >= 0 || c == ' ')
			{
				unit += c;
			}
			else if (IsWide(c) || (unit.Length > 0 && (IsWide(unit[unit.Length - 1]) || unit[unit.Length - 1] == ' ')))
			{
				AddUnit(units, ref unit);
				unit = c.ToString();
			}
			else
			{
				unit += c;
			}
		}
		AddUnit(units, ref unit);
		return units;
	}

	public static void AlignWords(this TextMesh tm, float width)
	{
		tm.text = Wrap(tm, tm.text, width);
	}

	/// <summary>
	/// Wraps to the width and, when the lines are taller than height, shrinks the characters
	/// (10% a step) until they fit. The size the mesh was designed with is kept, so a later
	/// shorter text gets it back.
	/// </summary>
	public static void AlignWords(this TextMesh tm, float width, float height)
	{
		float[] designed;
		if (!s_designedSizes.TryGetValue(tm, out designed))
		{
			designed = new float[] { tm.characterSize };
			s_designedSizes.Add(tm, designed);
		}
		tm.characterSize = designed[0];
		string source = tm.text;
		string wrapped = Wrap(tm, source, width);
		for (int i = 0; i < 20 && TextHeight(tm, wrapped) > height; i++)
		{
			tm.characterSize *= 0.9f;
			wrapped = Wrap(tm, source, width);
		}
		tm.text = wrapped;
	}

	/// <summary>
	/// Fades the text's material alpha to `to` over time (through the mesh's ActionManager).
	/// </summary>
	public static void FadeInOldWay(this TextMesh tm, float to, float time)
	{
		Color color = tm.renderer.material.color;
		color.a = to;
		FadeOldWay(tm, color, time);
	}

	public static void FadeOutOldWay(this TextMesh tm, float time)
	{
		Color color = tm.renderer.material.color;
		color.a = 0;
		FadeOldWay(tm, color, time);
	}

	private static void FadeOldWay(TextMesh tm, Color color, float time)
	{
		Actions.ActionManager actionManager = tm.GetActionManager();
		// A fade still running would fight the new one.
		actionManager.RemoveAllActionByType<Actions.TintTo>();
		actionManager.RunAction(Actions.TintTo.Create(time, color));
	}

	private static void AddUnit(List<string> units, ref string unit)
	{
		if (unit.Length > 0)
		{
			units.Add(unit);
		}
		unit = string.Empty;
	}

	private static string Wrap(TextMesh tm, string text, float width)
	{
		float em = Em(tm) * tm.transform.lossyScale.x;
		List<string> lines = new List<string>();
		string line = string.Empty;
		foreach (string unit in s_langParser(text))
		{
			if (unit == "\n")
			{
				lines.Add(line.TrimEnd());
				line = string.Empty;
			}
			else if (line.Length > 0 && Measure(line + unit.TrimEnd(), em) > width)
			{
				lines.Add(line.TrimEnd());
				line = unit;
			}
			else
			{
				line += unit;
			}
		}
		lines.Add(line.TrimEnd());
		return string.Join("\n", lines.ToArray());
	}

	private static float Measure(string line, float em)
	{
		float width = 0;
		foreach (char c in line)
		{
			width += IsWide(c) ? em : em * 0.5f;
		}
		return width;
	}

	// The first line is an em high, each further one lineSpacing ems.
	private static float TextHeight(TextMesh tm, string text)
	{
		int lines = text.Split('\n').Length;
		return Em(tm) * (1 + (lines - 1) * tm.lineSpacing) * tm.transform.lossyScale.y;
	}

	private static float Em(TextMesh tm)
	{
		return tm.characterSize * (tm.fontSize > 0 ? tm.fontSize : c_defaultFontSize) / 10;
	}

	// CJK scripts, kana, hangul and full-width forms.
	private static bool IsWide(char c)
	{
		return (c >= '\u2E80' && c <= '\uD7AF') || (c >= '\uF900' && c <= '\uFAFF') || (c >= '\uFF00' && c <= '\uFF60');
	}
}
