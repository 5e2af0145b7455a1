// Stand-in for UnityEngine.Random: the engine's shared random number source.
namespace UnityEngine
{
	public static class Random
	{
		static System.Random s_random = new System.Random();

		// A float in [0, 1], both ends included.
		public static float value
		{
			get { return (float)(s_random.Next(0x1000001) / (double)0x1000000); }
		}

		// A float in [min, max], both ends included.
		public static float Range(float min, float max)
		{
			return min + (max - min) * value;
		}

		// An int in [min, max): max is excluded; min comes back when max <= min.
		public static int Range(int min, int max)
		{
			if (max <= min)
			{
				return min;
			}
			return s_random.Next(min, max);
		}
	}
}
