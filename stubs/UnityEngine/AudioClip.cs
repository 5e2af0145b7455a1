// Stand-in for UnityEngine.AudioClip: a sound asset (Resources gives a silent placeholder, of length 0).
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; }
	}
}
