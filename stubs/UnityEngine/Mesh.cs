// Stand-in for UnityEngine.Mesh: vertex data kept as set. Like Unity, the array properties hand out and take
// copies, and assigning triangles (or RecalculateBounds) computes the bounds from the vertices.
using System;

namespace UnityEngine
{
	public class Mesh : Object
	{
		Vector3[] m_vertices = new Vector3[0];
		Vector2[] m_uv = new Vector2[0];
		int[] m_triangles = new int[0];

		public int subMeshCount { get; set; }
		public Bounds bounds { get; set; }

		public Vector3[] vertices
		{
			get { return Copy(m_vertices); }
			set { m_vertices = Copy(value); }
		}

		public Vector2[] uv
		{
			get { return Copy(m_uv); }
			set { m_uv = Copy(value); }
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
			m_uv = new Vector2[0];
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
	}
}
