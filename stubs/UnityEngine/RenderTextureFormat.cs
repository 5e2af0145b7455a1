// Stand-in for UnityEngine.RenderTextureFormat: pixel format of a render texture (value as in Unity).
namespace UnityEngine
{
	public enum RenderTextureFormat
	{
		ARGB32 = 0,
	}
}
