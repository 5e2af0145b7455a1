// Stand-in for UnityEngine.Mesh: vertex data kept as set. Like Unity, the array properties hand out and take
// copies, and assigning triangles (or RecalculateBounds) computes the bounds from the vertices.
using System;

namespace UnityEngine
{
	public class Mesh : Object
	{
		Vector3[] m_vertices = new Vector3[0];
		Vector3[] m_normals = new Vector3[0];
		Vector2[] m_uv = new Vector2[0];
		Color[] m_colors = new Color[0];
		int[] m_triangles = new int[0];

		// The MeshFilter that owns this mesh as its own (see MeshFilter.mesh); null for a shared one.
		internal MeshFilter m_owner;

		public Mesh()
		{
			subMeshCount = 1;
		}

		// A copy of source (MeshFilter.mesh makes one for its own use).
		internal Mesh(Mesh source)
		{
			name = source.name;
			m_vertices = source.vertices;
			m_normals = source.normals;
			m_uv = source.uv;
			m_colors = source.colors;
			m_triangles = source.triangles;
			subMeshCount = source.subMeshCount;
			bounds = source.bounds;
		}

		public int subMeshCount { get; set; }
		public Bounds bounds { get; set; }

		public int vertexCount
		{
			get { return m_vertices.Length; }
		}

		public Vector3[] vertices
		{
			get { return Copy(m_vertices); }
			set { m_vertices = Copy(value); }
		}

		public Vector3[] normals
		{
			get { return Copy(m_normals); }
			set { m_normals = Copy(value); }
		}

		public Vector2[] uv
		{
			get { return Copy(m_uv); }
			set { m_uv = Copy(value); }
		}

		public Color[] colors
		{
			get { return Copy(m_colors); }
			set { m_colors = Copy(value); }
		}

		public int[] triangles
		{
			get { return Copy(m_triangles); }
			set
			{
				m_triangles = Copy(value);
				RecalculateBounds();
			}
		}

		static T[] Copy<T>(T[] source)
		{
			if (source == null)
			{
				return new T[0];
			}
			T[] copy = new T[source.Length];
			Array.Copy(source, copy, source.Length);
			return copy;
		}

		// Removes all vertex data and triangles.
		public void Clear()
		{
			m_vertices = new Vector3[0];
			m_normals = new Vector3[0];
			m_uv = new Vector2[0];
			m_colors = new Color[0];
			m_triangles = new int[0];
			bounds = new Bounds();
		}

		// The smallest box around the vertices; an empty box at the origin when there are none.
		public void RecalculateBounds()
		{
			if (m_vertices.Length == 0)
			{
				bounds = new Bounds();
				return;
			}
			Vector3 min = m_vertices[0];
			Vector3 max = m_vertices[0];
			for (int i = 1; i < m_vertices.Length; i++)
			{
				min = Vector3.Min(min, m_vertices[i]);
				max = Vector3.Max(max, m_vertices[i]);
			}
			Bounds b = new Bounds();
			b.SetMinMax(min, max);
			bounds = b;
		}

		// Each vertex's normal is the normalized sum of the normals of the triangles that use it.
		public void RecalculateNormals()
		{
			Vector3[] normals = new Vector3[m_vertices.Length];
			for (int t = 0; t + 2 < m_triangles.Length; t += 3)
			{
				int a = m_triangles[t];
				int b = m_triangles[t + 1];
				int c = m_triangles[t + 2];
				if (a >= normals.Length || b >= normals.Length || c >= normals.Length)
				{
					continue;
				}
				Vector3 n = Vector3.Cross(m_vertices[b] - m_vertices[a], m_vertices[c] - m_vertices[a]);
				normals[a] += n;
				normals[b] += n;
				normals[c] += n;
			}
			for (int i = 0; i < normals.Length; i++)
			{
				normals[i].Normalize();
			}
			m_normals = normals;
		}
	}
}
