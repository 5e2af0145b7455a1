// Stand-in for UnityEngine.SkinnedMeshRenderer: the renderer of a deformable mesh; nothing beyond Renderer is used.
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
	}
}
