using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The developer console. Commands are registered by name (App registers its cheats). With cheats
/// on (App.CHEATS_ENABLED), the BackQuote key opens and closes it; while it is open the typed
/// characters (UnityEngine.Input.inputString; control characters other than backspace left out)
/// make up a line, and the Return key runs it: the words are split by spaces, the first one names
/// the command, and the handler's reply is printed. Output goes to standard output.
/// </summary>
public class Console : MonoBehaviour
{
	public static void RegisterCommand(string name, CommandHandler handler)
	{
		s_commands[name] = handler;
	}

	public static void LOG(string s)
	{
		System.Console.WriteLine("[console] " + s);
	}

	public static void Show()
	{
		s_visible = true;
	}

	public static bool visible
	{
		get { return s_visible; }
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.BackQuote) && App.CHEATS_ENABLED)
		{
			s_visible = !s_visible;
			m_line = string.Empty;
			return;
		}

		if (!s_visible)
		{
			return;
		}

		foreach (char c in UnityEngine.Input.inputString)
		{
			if (c == '\b')
			{
				if (m_line.Length > 0)
				{
					m_line = m_line.Substring(0, m_line.Length - 1);
				}
			}
			else if (!char.IsControl(c) && c != '`')
			{
				m_line += c;
			}
		}

		if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.KeypadEnter))
		{
			// Cleared first, so a command that throws does not stay in front of the next line.
			string line = m_line;
			m_line = string.Empty;
			Run(line);
		}
	}

	static void Run(string line)
	{
		string[] words = line.Split(new char[] { ' ' }, System.StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return;
		}

		LOG("> " + line);
		CommandHandler handler;
		if (!s_commands.TryGetValue(words[0], out handler))
		{
			LOG("unknown command " + words[0]);
			return;
		}

		string reply = handler(words);
		if (!string.IsNullOrEmpty(reply))
		{
			LOG(reply);
		}
	}

	string m_line = string.Empty;

	static bool s_visible = false;
	static Dictionary<string, CommandHandler> s_commands = new Dictionary<string, CommandHandler>();
}
