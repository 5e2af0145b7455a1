// Stand-in for UnityEngine.RenderTextureFormat: pixel format of a render texture (values as in Unity).
namespace UnityEngine
{
	public enum RenderTextureFormat
	{
		ARGB32 = 0,
		Depth = 1,
		ARGBHalf = 2,
		Default = 7,
	}
}
