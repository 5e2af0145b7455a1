// Stand-in for UnityEngine.MeshRenderer: the renderer of a MeshFilter's mesh or a TextMesh's text.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
