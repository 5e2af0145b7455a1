/*
 * Each instance is one cell of a grid: a GameObject with this component and a BoxCollider, holding
 * an integer type and a fixed column/row position. Field_component creates cells with Create, then
 * sizes and places them. It later reads type and cellPos to rebuild its map. In the scene view
 * each cell draws its outline, and a filled red box when type is non-zero.
 */
using UnityEngine;
using MG_Tools;

public class Cells_mg : MonoBehaviourEx
{
	[SerializeField]
	private int		m_type			= 0;
	[SerializeField]
	private Vector2	m_cellPos			= new Vector2(-1, -1);

	public Vector3 size
	{
		// Reads the sibling BoxCollider on every call; Create adds one, so cells made there always
		// have it.
		get { return GetComponent<BoxCollider>().size; }
		set { GetComponent<BoxCollider>().size = value;}
	}

	public int type
	{
		get { return m_type; }
		set { m_type = value;}
	}

	public Point cellPos
	{
		// The position is stored as a serialized Vector2 and truncated to ints here; it stays
		// (-1,-1) until Create sets it.
		get { return new Point((int)m_cellPos.x, (int)m_cellPos.y); }
	}

	public static Cells_mg Create(int x, int y)
	{
		GameObject fieldGo = new GameObject("Cell[" + x + ":" + y + "]");
		fieldGo.AddComponent<Cells_mg>();
		fieldGo.AddComponent<BoxCollider>();
		Cells_mg cellComponent = fieldGo.GetComponent<Cells_mg>();
		// Create is the only code here that sets the position, so cells need it to get a grid
		// position.
		cellComponent.m_cellPos = new Vector2(x, y);
		return cellComponent;
	}

	public void OnDrawGizmos()
	{
		Gizmos.color = Color.cyan;

		Gizmos.DrawLine(new Vector3(transform.position.x + size.x/2, transform.position.y + size.y/2, transform.position.z), new Vector3(transform.position.x + size.x/2, transform.position.y - size.y/2, transform.position.z));
		Gizmos.DrawLine(new Vector3(transform.position.x + size.x/2, transform.position.y + size.y/2, transform.position.z), new Vector3(transform.position.x - size.x/2, transform.position.y + size.y/2, transform.position.z));
		Gizmos.DrawLine(new Vector3(transform.position.x - size.x/2, transform.position.y - size.y/2, transform.position.z), new Vector3(transform.position.x + size.x/2, transform.position.y - size.y/2, transform.position.z));
		Gizmos.DrawLine(new Vector3(transform.position.x - size.x/2, transform.position.y - size.y/2, transform.position.z), new Vector3(transform.position.x - size.x/2, transform.position.y + size.y/2, transform.position.z));

		if (type != 0)
		{
			Gizmos.color = Color.red;
			Gizmos.DrawCube(transform.position, size);
		}
	}
	
	public bool Cast	(Vector2 mousePos)
	{
		return MG_Tool_Functions.MeshCast(gameObject, mousePos);
	}
}
