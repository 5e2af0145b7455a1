// Stand-in for UnityEngine.MeshFilter: holds the mesh a renderer draws.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		Mesh m_mesh;

		public Mesh sharedMesh
		{
			get { return m_mesh; }
			set { m_mesh = value; }
		}

		// This filter's own mesh: as in Unity, reading it copies a mesh this filter does not own (or makes an empty
		// one), so changes to it do not reach other filters.
		public Mesh mesh
		{
			get
			{
				if (m_mesh == null)
				{
					m_mesh = new Mesh();
					m_mesh.m_owner = this;
				}
				else if (!ReferenceEquals(m_mesh.m_owner, this))
				{
					m_mesh = new Mesh(m_mesh);
					m_mesh.m_owner = this;
				}
				return m_mesh;
			}
			set
			{
				m_mesh = value;
				if (value != null && value.m_owner == null)
				{
					value.m_owner = this;
				}
			}
		}
	}
}
