using UnityEngine;

/// <summary>
/// An inventory tool, registered once at start (App._RegisterTools). What the player has of it,
/// the found pieces and its state, lives in GameState (so in the current profile); flying is only
/// for the current flight to the inventory.
/// </summary>
public class Tool
{
	/// <summary>
	/// Values of state. A tool with state 0 is used up: still owned (Tools.Have) but not alive, so it
	/// is not shown in the inventory. See also InvToolState.
	/// </summary>
	public static class State
	{
		public const int Active = 1;
	}

	private string m_name;
	private string m_iconPath;
	private string m_scenePath;
	private Texture m_icon;
	private int m_pieces = 1;

	public Tool(string name, string iconPath, string scenePath)
	{
		m_name = name;
		m_iconPath = iconPath;
		m_scenePath = scenePath;
		localizedName = name;
	}

	public string name
	{
		get { return m_name; }
	}

	public string localizedName
	{
		get;
		set;
	}

	/// <summary>
	/// How many pieces make the tool; 1 for a whole tool.
	/// </summary>
	public int pieces
	{
		get { return m_pieces; }
		set { m_pieces = value; }
	}

	public int piecesFound
	{
		get { return (int)GameState.Get(StateKey("pieces"), 0); }
		set { GameState.Set(StateKey("pieces"), value); }
	}

	public int state
	{
		get { return (int)GameState.Get(StateKey("state"), 0); }
		set { GameState.Set(StateKey("state"), value); }
	}

	/// <summary>
	/// True while the tool's picture flies to the inventory.
	/// </summary>
	public bool flying
	{
		get;
		set;
	}

	public Texture icon
	{
		get
		{
			if (m_icon == null)
			{
				m_icon = WebPTexturesCache.GetTextureEx(m_iconPath);
			}
			return m_icon;
		}
	}

	/// <summary>
	/// The large picture of the tool (pieceID -1) or of one of its pieces.
	/// </summary>
	public Texture imageForPiece(int pieceID)
	{
		if (pieceID < 0)
		{
			return WebPTexturesCache.GetTextureEx(m_scenePath);
		}
		return WebPTexturesCache.GetTextureEx(m_scenePath + "_" + pieceID);
	}

	internal void ForgetState()
	{
		GameState.Remove(StateKey("pieces"));
		GameState.Remove(StateKey("state"));
	}

	private string StateKey(string what)
	{
		return "tool_" + m_name + "_" + what;
	}
}
