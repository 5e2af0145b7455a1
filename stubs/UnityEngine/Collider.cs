// Stand-in for UnityEngine.Collider: a box in the object's local space that rays can hit. Ray tests run in that local
// space, so the transform's position, rotation and scale (lossy) all count; textureCoord is where the hit lies across
// the box (0..1 in x and y).
using System;

namespace UnityEngine
{
	public class Collider : Component
	{
		bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set { m_enabled = value; }
		}

		// The box in local space; false when there is none (a MeshCollider without a mesh).
		internal virtual bool GetLocalBox(out Vector3 center, out Vector3 size)
		{
			center = Vector3.zero;
			size = Vector3.zero;
			return false;
		}

		// World-space box around the collider's corners; an empty box at the origin while the collider is disabled or
		// its object inactive.
		public Bounds bounds
		{
			get
			{
				Vector3 center;
				Vector3 size;
				if (!m_enabled || !gameObject.activeInHierarchy)
				{
					return new Bounds(Vector3.zero, Vector3.zero);
				}
				if (!GetLocalBox(out center, out size))
				{
					return new Bounds(transform.position, Vector3.zero);
				}
				Bounds b = new Bounds(transform.TransformPoint(center), Vector3.zero);
				for (int i = 0; i < 8; i++)
				{
					Vector3 corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
					b.Encapsulate(transform.TransformPoint(center + Vector3.Scale(corner, size)));
				}
				return b;
			}
		}

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit();
			Vector3 center;
			Vector3 size;
			if (!GetLocalBox(out center, out size))
			{
				return false;
			}
			Vector3 s = transform.lossyScale;
			if (s.x == 0f || s.y == 0f || s.z == 0f)
			{
				return false;
			}
			// The ray in local space keeps its parameter: local(origin + t * dir) = lo + t * ld.
			Vector3 lo = transform.InverseTransformPoint(ray.origin);
			Vector3 ld = transform.InverseTransformPoint(ray.origin + ray.direction) - lo;
			Vector3 min = center - size * 0.5f;
			Vector3 max = center + size * 0.5f;
			float tMin = float.NegativeInfinity;
			float tMax = float.PositiveInfinity;
			for (int axis = 0; axis < 3; axis++)
			{
				float o = axis == 0 ? lo.x : axis == 1 ? lo.y : lo.z;
				float d = axis == 0 ? ld.x : axis == 1 ? ld.y : ld.z;
				float a = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
				float b = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
				if (Math.Abs(d) < 1e-12f)
				{
					if (o < a || o > b)
					{
						return false;
					}
					continue;
				}
				float t1 = (a - o) / d;
				float t2 = (b - o) / d;
				tMin = Math.Max(tMin, Math.Min(t1, t2));
				tMax = Math.Min(tMax, Math.Max(t1, t2));
			}
			if (tMin > tMax || tMax < 0f)
			{
				return false;
			}
			float t = Math.Max(tMin, 0f);
			if (t > maxDistance)
			{
				return false;
			}
			Vector3 local = lo + ld * t;
			hitInfo.collider = this;
			hitInfo.textureCoord = new Vector2(
				size.x == 0f ? 0.5f : (local.x - min.x) / size.x,
				size.y == 0f ? 0.5f : (local.y - min.y) / size.y);
			return true;
		}
	}
}
