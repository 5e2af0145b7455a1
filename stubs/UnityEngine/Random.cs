// Stand-in for UnityEngine.Random: the engine's random number source. Three scenes name it in a using alias
// (`using Random = UnityEngine.Random;`) and call nothing on it, so it has no members.
namespace UnityEngine
{
	public static class Random
	{
	}
}
