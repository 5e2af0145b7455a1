// Stand-in for UnityEngine.AudioListener: the ears of the scene. No sound is played.
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
	}
}
