using UnityEngine;

/// <summary>
/// Small maths helpers.
/// </summary>
public static class MathHelper
{
	/// <summary>
	/// True when the points differ by at most eps on each axis.
	/// </summary>
	public static bool IsSame(Vector3 a, Vector3 b, float eps)
	{
		return Mathf.Abs(a.x - b.x) <= eps && Mathf.Abs(a.y - b.y) <= eps && Mathf.Abs(a.z - b.z) <= eps;
	}
}
