// Stand-in for UnityEngine.CameraClearFlags: what a camera clears before drawing (value as in Unity).
namespace UnityEngine
{
	public enum CameraClearFlags
	{
		SolidColor = 2,
	}
}
