using UnityEngine;

/// <summary>
/// Helpers of the mini-game tools.
/// </summary>
public static class MG_Tool_Functions
{
	/// <summary>
	/// True when the world point p (x,y) lies on one of the triangles of the object's mesh
	/// (MeshFilter), placed in the world by its transform. Without a mesh it tests the collider's
	/// bounds instead.
	/// </summary>
	public static bool MeshCast(GameObject go, Vector2 p)
	{
		MeshFilter filter = go.GetComponent<MeshFilter>();
		if (filter == null || filter.sharedMesh == null)
		{
			Collider collider = go.collider;
			return collider != null && collider.bounds.Contains(new Vector3(p.x, p.y, collider.bounds.center.z));
		}

		Vector3[] vertices = filter.sharedMesh.vertices;
		int[] triangles = filter.sharedMesh.triangles;
		Vector2[] world = new Vector2[vertices.Length];
		for (int i = 0; i < vertices.Length; i++)
		{
			world[i] = go.transform.TransformPoint(vertices[i]);
		}
		for (int i = 0; i + 2 < triangles.Length; i += 3)
		{
			if (InTriangle(p, world[triangles[i]], world[triangles[i + 1]], world[triangles[i + 2]]))
			{
				return true;
			}
		}
		return false;
	}

	private static bool InTriangle(Vector2 p, Vector2 a, Vector2 b, Vector2 c)
	{
		float d1 = Cross(a, b, p);
		float d2 = Cross(b, c, p);
		float d3 = Cross(c, a, p);
		bool negative = d1 < 0 || d2 < 0 || d3 < 0;
		bool positive = d1 > 0 || d2 > 0 || d3 > 0;
		return !(negative && positive);
	}

	private static float Cross(Vector2 a, Vector2 b, Vector2 p)
	{
		return (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
	}
}
