// Stand-in for UnityEngine.MeshCollider: hit-tested as the box of its sharedMesh's bounds (the MeshFilter's mesh
// when none was set, as Unity picks it up when the collider is added); no mesh, no hits.
namespace UnityEngine
{
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }

		internal override bool GetLocalBox(out Vector3 center, out Vector3 size)
		{
			Mesh mesh = sharedMesh;
			if (mesh == null)
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				mesh = filter != null ? filter.sharedMesh : null;
			}
			if (mesh == null)
			{
				center = Vector3.zero;
				size = Vector3.zero;
				return false;
			}
			Bounds b = mesh.bounds;
			center = b.center;
			size = b.size;
			return true;
		}
	}
}
