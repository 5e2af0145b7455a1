// Stand-in for UnityEngine.RaycastHit: what a ray struck. Physics and Collider.Raycast fill it through the setters.
namespace UnityEngine
{
	public struct RaycastHit
	{
		Transform m_transform;

		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public Vector3 normal { get; set; }
		public float distance { get; set; }

		// The UV of the hit point on the collider; for a BoxCollider, the position across its front face (0..1).
		public Vector2 textureCoord { get; set; }

		// The struck collider's transform unless set otherwise.
		public Transform transform
		{
			get
			{
				if (m_transform != null)
				{
					return m_transform;
				}
				return collider != null ? collider.transform : null;
			}
			set { m_transform = value; }
		}
	}
}
