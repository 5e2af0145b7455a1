using System.Collections.Generic;

/// <summary>
/// The registry of tools by name, and what the player has: the owned tool names, in the order
/// they were taken, are kept in GameState under "tools" (comma separated), so they are saved with
/// the profile. Alive tools are the owned ones whose state is not 0; the inventory shows those.
/// </summary>
public static class Tools
{
	private const string c_ownedKey = "tools";

	private static Dictionary<string, Tool> s_registered = new Dictionary<string, Tool>();

	public static void RegisterTool(Tool tool)
	{
		s_registered[tool.name] = tool;
	}

	public static Dictionary<string, Tool> Registered()
	{
		return s_registered;
	}

	/// <summary>
	/// Puts the registered tool in the player's inventory (alive, no piece found yet for a tool of
	/// several pieces).
	/// </summary>
	public static Tool Add(string name)
	{
		Tool tool = s_registered[name];
		List<string> owned = Owned();
		if (!owned.Contains(name))
		{
			owned.Add(name);
			SetOwned(owned);
			tool.piecesFound = tool.pieces > 1 ? 0 : 1;
		}
		tool.state = Tool.State.Active;
		return tool;
	}

	/// <summary>
	/// Takes the tool out of the player's hands altogether (UserProfile.RemoveTool).
	/// </summary>
	public static void Remove(string name)
	{
		List<string> owned = Owned();
		owned.Remove(name);
		SetOwned(owned);
		s_registered[name].ForgetState();
	}

	/// <summary>
	/// The tool if the player owns it (used up or not), otherwise null.
	/// </summary>
	public static Tool Get(string name)
	{
		return Have(name) ? s_registered[name] : null;
	}

	public static bool Have(string name)
	{
		return Owned().Contains(name);
	}

	public static List<Tool> GetAllAlive()
	{
		List<Tool> alive = new List<Tool>();
		foreach (string name in Owned())
		{
			Tool tool = s_registered[name];
			if (tool.state != 0)
			{
				alive.Add(tool);
			}
		}
		return alive;
	}

	public static List<string> GetAllAliveNames()
	{
		List<string> names = new List<string>();
		foreach (Tool tool in GetAllAlive())
		{
			names.Add(tool.name);
		}
		return names;
	}

	private static List<string> Owned()
	{
		string owned = GameState.Get(c_ownedKey, string.Empty) as string;
		List<string> names = new List<string>();
		if (!string.IsNullOrEmpty(owned))
		{
			names.AddRange(owned.Split(','));
		}
		return names;
	}

	private static void SetOwned(List<string> names)
	{
		GameState.Set(c_ownedKey, string.Join(",", names.ToArray()));
	}
}
