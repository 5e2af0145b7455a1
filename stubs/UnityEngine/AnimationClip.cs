// Stand-in for UnityEngine.AnimationClip: a named clip of a given length in seconds; it animates nothing.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		public AnimationClip(string name, float length)
		{
			this.name = name;
			this.length = length;
		}

		public float length { get; }
	}
}
