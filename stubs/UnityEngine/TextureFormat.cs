// Stand-in for UnityEngine.TextureFormat: pixel format of a Texture2D (values as in Unity).
namespace UnityEngine
{
	public enum TextureFormat
	{
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
	}
}
