// Stand-in for UnityEngine.AudioClip: a sound asset (Resources gives a silent placeholder); only its length is kept.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}
}
