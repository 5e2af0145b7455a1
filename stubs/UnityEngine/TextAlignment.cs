// Stand-in for UnityEngine.TextAlignment: how the lines of a TextMesh align to each other.
namespace UnityEngine
{
	public enum TextAlignment
	{
		Left = 0,
		Center = 1,
		Right = 2,
	}
}
