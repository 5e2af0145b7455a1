// Stand-in for UnityEngine.RaycastHit: what a ray struck. Collider.Raycast fills it through the setters.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Collider collider { get; set; }

		// The UV of the hit point on the collider; for a BoxCollider, the position across its front face (0..1).
		public Vector2 textureCoord { get; set; }

		public Transform transform
		{
			get { return collider.transform; }
		}
	}
}
