// Stand-in for UnityEngine.MeshFilter: holds the mesh a renderer draws.
namespace UnityEngine
{
	public class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
	}
}
