// Stand-in for UnityEngine.TextureWrapMode: how a texture is sampled outside 0..1.
namespace UnityEngine
{
	public enum TextureWrapMode
	{
		Clamp = 1,
	}
}
