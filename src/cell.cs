using UnityEngine;

/// <summary> Simple base cell of grid </summary>
public class cell : MonoBehaviourEx
{
	/// <summary> The row. </summary>
	[SerializeField]
	private int 		m_row 					= 	0;
	/// <summary> The column. </summary>
	[SerializeField]
	private int 		m_column 				= 	0;
	/// <summary> The self sprite. </summary>
	[SerializeField]
	private Sprite 		m_selfSprite 			= 	null;
	/// <summary> The occupires. </summary>
	[SerializeField]
	private int 		m_occupires 			= 	0;
	/// <summary> The is mepty or not. </summary>
	[SerializeField]
	private bool 		m_isEmpty 				= 	true;

	/// <summary> Gets or sets the self sprite. </summary>
	/// <value> The self sprite. </value>
	public Sprite selfSprite
	{
		get
		{
			return m_selfSprite;
		}
		set
		{
			m_selfSprite = value;
		}
	}

	/// <summary> Gets or sets the occupires. </summary>
	/// <value> The occupires. </value>
	public int occupires
	{
		get
		{
			return m_occupires;
		}
		set
		{
			m_occupires = value;
		}
	}

	/// <summary> Gets or sets a value indicating whether this instance is epmty. </summary>
	/// <value> <c>true</c> if this instance is epmty; otherwise, <c>false</c>. </value>
	public bool isEmpty
	{
		get
		{
			return m_isEmpty;
		}
		set
		{
			m_isEmpty = value;
		}
	}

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
			return m_column;
		}
		set
		{
			m_column = value;
		}
	}



	/// <summary>
	/// Every frame, isEmpty and the highlight are taken from the count: above zero means attacked
	/// and highlighted, zero or below means free and hidden.
	/// </summary>
	private void Update()
	{
		if (m_occupires > 0)
		{
			m_isEmpty = false;

			if (selfSprite != null)
			{
				m_selfSprite.Show();
			}
		}
		else
		{
			m_isEmpty = true;

			if (selfSprite != null)
			{
				m_selfSprite.Hide();
			}
		}


		if (!m_isEmpty)
		{
			if (selfSprite != null)
			{
				selfSprite.Show();
			}
		}
		else
		{
			if (selfSprite != null)
			{
				selfSprite.Hide();
			}
		}
	}
		
}
