/*
 * Clock piece whose target is its authored position. A drop counts as correct within 20 units of
 * that target on each axis, and placement is saved in GameState under the object's name, with 2
 * meaning placed.
 */
using UnityEngine;

public class ClockItem : CompositionElement
{
	[SerializeField]
	private CompositionSequence m_fitAnim;
	
	private Vector2 m_winPos;
	
	private const float posibleDeviation = 20f; 
	
	public CompositionSequence fitAnim
	{
		get
		{
			return m_fitAnim;
		}
	}
	
	public Vector3 getWinPos
	{
		get
		{
			return m_winPos;
		}
	}
	
	private bool rightPos;
	
	public bool inRightPos
	{
		get
		{
			return rightPos;
		}
		set
		{
			rightPos = value;
			ignoreMouse = value;
			if(value)
			{
				pos = m_winPos;
				z = -90f;
				GameState.Set(name, 2f);
			}
		}
	}
	
	public override void Awake()
	{
		base.Awake();
		// The target is captured in Awake from the scene position, before Start restores the saved
		// state.
		m_winPos = pos;
		cursor = Cursor.Type.HandAnimated;
	}	
	
	public override void Start()
	{
		base.Start();
		// Any saved value makes the piece visible; only the value 2 restores it as placed.
		visible = GameState.Has(name);
		if(visible)
			inRightPos = (float)GameState.Get(name)==2f;
	}
	
	public bool IsRightPos(Vector2 p)
	{
		return (m_winPos.x + posibleDeviation > p.x && 
				m_winPos.x - posibleDeviation < p.x &&
				m_winPos.y + posibleDeviation > p.y && 
				m_winPos.y - posibleDeviation < p.y);
	}
	
}
