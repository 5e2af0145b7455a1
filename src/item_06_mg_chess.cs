using UnityEngine;

/// <summary> Base class for chess item </summary>
public class item_06_mg_chess : MonoBehaviourEx
{
	/// <summary> The row. </summary>
	[SerializeField]
	private int 			m_row 					= 	0;
	/// <summary> The col. </summary>
	[SerializeField]
	private int 			m_col							= 	0;
	/// <summary> The has roots. </summary>
	[SerializeField]
	private bool 			m_hasRoots 				= 	false;
	/// <summary> The old z cell. </summary>
	[SerializeField]
	private ActiveZone 		m_oldZCell 				= 	null;
	/// <summary> The old position. </summary>
	[SerializeField]
	private Vector2 		m_oldPos 				= 	Vector2.zero;

	/// <summary> Gets or sets the row. </summary>
	/// <value> The row. </value>
	public int row
	{
		get
		{
			return m_row;
		}
		set
		{
			m_row = value;
		}
	}

	/// <summary> Gets or sets the col. </summary>
	/// <value> The col. </value>
	public int col
	{
		get
		{
			return m_col;
		}
		set
		{
			m_col = value;
		}
	}

	/// <summary> Gets or sets the old position. </summary>
	/// <value> The old position. </value>
	public Vector2 OldPos
	{
		get
		{
			return m_oldPos;
		}
		set
		{
			m_oldPos = value;
		}
	}

	/// <summary> Gets or sets a value indicating whether this instance has roots. </summary>
	/// <value> <c>true</c> if this instance has roots; otherwise, <c>false</c>. </value>
	public bool hasRoots
	{
		get
		{
			return m_hasRoots;
		}
		set
		{
			m_hasRoots = value;
		}
	}

	/// <summary> Gets or sets the old CEL. </summary>
	/// <value> The old CEL. </value>
	public ActiveZone OldCell
	{
		get
		{
			return m_oldZCell;
		}
		set
		{
			m_oldZCell = value;
		}
	}
}
