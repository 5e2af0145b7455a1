// Stand-in for UnityEngine.Renderer: draws nothing; keeps its material and flags, and works out its world bounds.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material m_material;

		public Renderer()
		{
			enabled = true;
		}

		public bool enabled { get; set; }
		public bool castShadows { get; set; }
		public bool receiveShadows { get; set; }

		// The material shared with other renderers. Never null: a renderer that has none gets a blank
		// Diffuse material, as an object from a scene would have had one.
		public Material sharedMaterial
		{
			get
			{
				if (m_material == null)
				{
					m_material = DefaultMaterial();
				}
				return m_material;
			}
			set
			{
				m_material = value;
			}
		}

		// This renderer's own material: as in Unity, reading it copies a material this renderer did not make itself,
		// so changing it (its colour, say) leaves the other users of the shared one alone. A copy of the renderer
		// (Instantiate) makes its own copy in turn.
		public Material material
		{
			get
			{
				if (m_material == null)
				{
					m_material = DefaultMaterial();
					m_material.m_owner = this;
				}
				else if (!ReferenceEquals(m_material.m_owner, this))
				{
					Material shared = sharedMaterial;
					Material copy = new Material(shared);
					copy.name = shared.name + " (Instance)";
					copy.m_owner = this;
					m_material = copy;
				}
				return m_material;
			}
			set
			{
				sharedMaterial = value;
			}
		}

		static Material DefaultMaterial()
		{
			Material m = new Material(Shader.Find("Diffuse"));
			m.name = "Default-Diffuse";
			return m;
		}

		// The world-space box around what this renderer draws: its MeshFilter's mesh, or for a TextMesh the block
		// of its text (see TextMesh.LocalBounds), carried through the transforms up the parents; else an empty box at
		// the object's position.
		public Bounds bounds
		{
			get
			{
				Bounds local;
				MeshFilter filter = GetComponent<MeshFilter>();
				TextMesh text = GetComponent<TextMesh>();
				if (filter != null && filter.sharedMesh != null)
				{
					local = filter.sharedMesh.bounds;
				}
				else if (text != null)
				{
					local = text.LocalBounds();
				}
				else
				{
					return new Bounds(transform.position, Vector3.zero);
				}

				Vector3 min = local.min;
				Vector3 max = local.max;
				Bounds world = new Bounds(LocalToWorld(min), Vector3.zero);
				for (int i = 1; i < 8; i++)
				{
					Vector3 corner = new Vector3((i & 1) != 0 ? max.x : min.x, (i & 2) != 0 ? max.y : min.y, (i & 4) != 0 ? max.z : min.z);
					world.Encapsulate(LocalToWorld(corner));
				}
				return world;
			}
		}

		Vector3 LocalToWorld(Vector3 p)
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				p = t.localRotation * Vector3.Scale(t.localScale, p) + t.localPosition;
			}
			return p;
		}
	}
}
