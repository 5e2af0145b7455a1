using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Delauney triangulation of points in the x,y plane (z is ignored), by Bowyer-Watson: the
/// points go one by one into a triangulation that starts as one triangle around them all; each
/// point removes the triangles whose circumcircle holds it and fills the hole with triangles to
/// the point. Triangles are given clockwise as seen from the camera (x right, y up), Unity's
/// front face. Repeated points are used once.
/// </summary>
public static class Delauney
{
	private struct Triangle
	{
		public int a;
		public int b;
		public int c;
		public double centerX;
		public double centerY;
		public double radius2;
	}

	public static List<DelauneyTriangle> Triangulate(List<Vector3> points)
	{
		List<DelauneyTriangle> result = new List<DelauneyTriangle>();
		int n = points.Count;

		double[] xs = new double[n + 3];
		double[] ys = new double[n + 3];
		double minX = points[0].x, maxX = points[0].x, minY = points[0].y, maxY = points[0].y;
		for (int i = 0; i < n; i++)
		{
			xs[i] = points[i].x;
			ys[i] = points[i].y;
			minX = System.Math.Min(minX, xs[i]);
			maxX = System.Math.Max(maxX, xs[i]);
			minY = System.Math.Min(minY, ys[i]);
			maxY = System.Math.Max(maxY, ys[i]);
		}
		double size = System.Math.Max(System.Math.Max(maxX - minX, maxY - minY), 1);
		double midX = (minX + maxX) / 2;
		double midY = (minY + maxY) / 2;
		xs[n] = midX - 100 * size;
		ys[n] = midY - size;
		xs[n + 1] = midX;
		ys[n + 1] = midY + 100 * size;
		xs[n + 2] = midX + 100 * size;
		ys[n + 2] = midY - size;

		List<Triangle> triangles = new List<Triangle>();
		triangles.Add(MakeTriangle(n, n + 1, n + 2, xs, ys));

		for (int i = 0; i < n; i++)
		{
			if (IsRepeated(i, xs, ys))
			{
				continue;
			}

			List<Triangle> bad = new List<Triangle>();
			foreach (Triangle t in triangles)
			{
				double dx = xs[i] - t.centerX;
				double dy = ys[i] - t.centerY;
				if (dx * dx + dy * dy < t.radius2)
				{
					bad.Add(t);
				}
			}

			// The hole's border: the edges of removed triangles that no other removed triangle has.
			List<int[]> border = new List<int[]>();
			foreach (Triangle t in bad)
			{
				int[][] edges = { new int[] { t.a, t.b }, new int[] { t.b, t.c }, new int[] { t.c, t.a } };
				foreach (int[] edge in edges)
				{
					bool shared = false;
					foreach (Triangle other in bad)
					{
						if (!other.Equals(t) && HasEdge(other, edge[0], edge[1]))
						{
							shared = true;
							break;
						}
					}
					if (!shared)
					{
						border.Add(edge);
					}
				}
			}

			triangles.RemoveAll(t => bad.Contains(t));
			foreach (int[] edge in border)
			{
				triangles.Add(MakeTriangle(edge[0], edge[1], i, xs, ys));
			}
		}

		foreach (Triangle t in triangles)
		{
			if (t.a >= n || t.b >= n || t.c >= n)
			{
				continue;
			}
			double area = (xs[t.b] - xs[t.a]) * (ys[t.c] - ys[t.a]) - (xs[t.c] - xs[t.a]) * (ys[t.b] - ys[t.a]);
			if (area > 0)
			{
				result.Add(new DelauneyTriangle(t.a, t.c, t.b));
			}
			else if (area < 0)
			{
				result.Add(new DelauneyTriangle(t.a, t.b, t.c));
			}
		}
		return result;
	}

	private static bool IsRepeated(int i, double[] xs, double[] ys)
	{
		for (int j = 0; j < i; j++)
		{
			if (xs[j] == xs[i] && ys[j] == ys[i])
			{
				return true;
			}
		}
		return false;
	}

	private static bool HasEdge(Triangle t, int p, int q)
	{
		return (t.a == p || t.b == p || t.c == p) && (t.a == q || t.b == q || t.c == q);
	}

	private static Triangle MakeTriangle(int a, int b, int c, double[] xs, double[] ys)
	{
		Triangle t = new Triangle();
		t.a = a;
		t.b = b;
		t.c = c;
		double d = 2 * (xs[a] * (ys[b] - ys[c]) + xs[b] * (ys[c] - ys[a]) + xs[c] * (ys[a] - ys[b]));
		if (d == 0)
		{
			// Flat triangle: its circle holds every later point, so it is always replaced.
			t.radius2 = double.PositiveInfinity;
			return t;
		}
		double a2 = xs[a] * xs[a] + ys[a] * ys[a];
		double b2 = xs[b] * xs[b] + ys[b] * ys[b];
		double c2 = xs[c] * xs[c] + ys[c] * ys[c];
		t.centerX = (a2 * (ys[b] - ys[c]) + b2 * (ys[c] - ys[a]) + c2 * (ys[a] - ys[b])) / d;
		t.centerY = (a2 * (xs[c] - xs[b]) + b2 * (xs[a] - xs[c]) + c2 * (xs[b] - xs[a])) / d;
		double dx = xs[a] - t.centerX;
		double dy = ys[a] - t.centerY;
		t.radius2 = dx * dx + dy * dy;
		return t;
	}
}
