using UnityEngine;

/// <summary>
/// A flat quad in design pixels: size is width x height, hotSpot is the pivot measured from the
/// bottom-left corner (so the quad spans -hotSpot .. size-hotSpot around the object's position).
/// The mesh, renderer and material are built by CreateRenderer; every size or pivot change rebuilds the
/// mesh and, unless omitColliderAutoCreation, a MeshCollider on it (the collider App's mouse ray hits).
/// </summary>
public class SpriteBase : GameElement
{
	protected const string DefaultShader = "vexillum/Sprites/Normal";

	private Color m_color = Color.white;
	private Vector2 m_hotSpot = Vector2.zero;
	private Vector2 m_size = Vector2.zero;

	/// <summary>
	/// When set, rebuilding the mesh adds no collider (display-only pieces).
	/// </summary>
	public bool omitColliderAutoCreation
	{
		get;
		set;
	}

	/// <summary>
	/// Tint; its alpha is multiplied with the opacity.
	/// </summary>
	public Color color
	{
		get { return m_color; }
		set
		{
			m_color = value;
			ApplyColor(EffectiveOpacity(transform));
		}
	}

	public Vector2 hotSpot
	{
		get { return m_hotSpot; }
		set
		{
			m_hotSpot = value;
			UpdateMesh();
		}
	}

	public Vector2 size
	{
		get { return m_size; }
		set
		{
			m_size = value;
			UpdateMesh();
		}
	}

	public float width
	{
		get { return m_size.x; }
		set { size = new Vector2(value, m_size.y); }
	}

	public float height
	{
		get { return m_size.y; }
		set { size = new Vector2(m_size.x, value); }
	}

	/// <summary>
	/// The sprite's own material (null until it has a renderer).
	/// </summary>
	public Material material
	{
		get
		{
			Renderer r = GetComponent<Renderer>();
			return r != null ? r.sharedMaterial : null;
		}
	}

	/// <summary>
	/// Rebuilds the quad and its collider for the current size and hot spot.
	/// </summary>
	public void Resize()
	{
		UpdateMesh();
	}

	public void HotSpotToCenter()
	{
		hotSpot = new Vector2(m_size.x / 2, m_size.y / 2);
	}

	/// <summary>
	/// Writes the colour with the given alpha factor into the material.
	/// </summary>
	public void ApplyColor(float alpha)
	{
		Material m = material;
		if (m != null)
		{
			m.color = new Color(m_color.r, m_color.g, m_color.b, m_color.a * alpha);
		}
	}

	/// <summary>
	/// Adds the mesh filter and renderer if missing; gives the renderer a new material when it has none
	/// or a shader is named.
	/// </summary>
	protected void CreateRenderer(Shader shader)
	{
		if (GetComponent<MeshFilter>() == null)
		{
			gameObject.AddComponent<MeshFilter>();
		}
		MeshRenderer r = GetComponent<MeshRenderer>();
		if (r == null)
		{
			r = gameObject.AddComponent<MeshRenderer>();
		}
		if (r.sharedMaterial == null || shader != null)
		{
			Texture texture = r.sharedMaterial != null ? r.sharedMaterial.mainTexture : null;
			r.sharedMaterial = new Material(shader != null ? shader : Shader.Find(DefaultShader));
			r.sharedMaterial.mainTexture = texture;
		}
		ApplyColor(EffectiveOpacity(transform));
		if (!visible)
		{
			r.enabled = false;
		}
	}

	/// <summary>
	/// Part of the texture shown, in UV units.
	/// </summary>
	protected virtual Rect uvRect
	{
		get { return new Rect(0, 0, 1, 1); }
	}

	protected void UpdateMesh()
	{
		MeshFilter filter = GetComponent<MeshFilter>();
		if (filter == null)
		{
			return;
		}
		Mesh mesh = filter.sharedMesh;
		if (mesh == null)
		{
			mesh = new Mesh();
			mesh.name = name + "Mesh";
			filter.sharedMesh = mesh;
		}
		float left = -m_hotSpot.x;
		float bottom = -m_hotSpot.y;
		float right = m_size.x - m_hotSpot.x;
		float top = m_size.y - m_hotSpot.y;
		Rect uv = uvRect;
		mesh.vertices = new Vector3[]
		{
			new Vector3(left, bottom, 0),
			new Vector3(left, top, 0),
			new Vector3(right, top, 0),
			new Vector3(right, bottom, 0)
		};
		mesh.uv = new Vector2[]
		{
			new Vector2(uv.xMin, uv.yMin),
			new Vector2(uv.xMin, uv.yMax),
			new Vector2(uv.xMax, uv.yMax),
			new Vector2(uv.xMax, uv.yMin)
		};
		mesh.triangles = new int[] { 0, 1, 2, 0, 2, 3 };
		mesh.RecalculateBounds();

		Collider collider = GetComponent<Collider>();
		if (collider == null)
		{
			if (!omitColliderAutoCreation)
			{
				MeshCollider meshCollider = gameObject.AddComponent<MeshCollider>();
				meshCollider.sharedMesh = mesh;
				meshCollider.enabled = visible;
			}
		}
		else if (collider is MeshCollider)
		{
			// Assigned again so the collider takes the new vertices.
			((MeshCollider)collider).sharedMesh = null;
			((MeshCollider)collider).sharedMesh = mesh;
		}
		else if (collider is BoxCollider)
		{
			BoxCollider box = (BoxCollider)collider;
			box.size = new Vector3(m_size.x, m_size.y, box.size.z);
			box.center = new Vector3((left + right) / 2, (bottom + top) / 2, box.center.z);
		}
	}

	/// <summary>
	/// Only the uv changes (a new animation frame).
	/// </summary>
	protected void UpdateUV()
	{
		MeshFilter filter = GetComponent<MeshFilter>();
		if (filter == null || filter.sharedMesh == null)
		{
			return;
		}
		Rect uv = uvRect;
		filter.sharedMesh.uv = new Vector2[]
		{
			new Vector2(uv.xMin, uv.yMin),
			new Vector2(uv.xMin, uv.yMax),
			new Vector2(uv.xMax, uv.yMax),
			new Vector2(uv.xMax, uv.yMin)
		};
	}
}
