// Stand-in for UnityEngine.TextAnchor: which point of a TextMesh's text sits at its transform's position (values as
// in Unity: row * 3 + column, rows from the top, columns from the left).
namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleCenter = 4,
		LowerCenter = 7,
	}
}
