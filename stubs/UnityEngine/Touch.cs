// Stand-in for UnityEngine.Touch: one finger on a touch screen, as Input.touches reports it.
namespace UnityEngine
{
	public struct Touch
	{
		public TouchPhase phase { get; }
	}
}
