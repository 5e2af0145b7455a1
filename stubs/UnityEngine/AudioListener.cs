// Stand-in for UnityEngine.AudioListener: the ears of the scene. No sound is played; volume and pause keep their values.
namespace UnityEngine
{
	public class AudioListener : Behaviour
	{
		static float s_volume = 1f;

		public static float volume
		{
			get { return s_volume; }
			set { s_volume = value; }
		}

		public static bool pause { get; set; }
	}
}
