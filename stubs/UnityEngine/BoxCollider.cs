// Stand-in for UnityEngine.BoxCollider: a box of `size` around `center`, both in local space (Unity's default 1x1x1).
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public BoxCollider()
		{
			size = Vector3.one;
			center = Vector3.zero;
		}

		public Vector3 center { get; set; }
		public Vector3 size { get; set; }

		internal override bool GetLocalBox(out Vector3 center, out Vector3 size)
		{
			center = this.center;
			size = this.size;
			return true;
		}
	}
}
