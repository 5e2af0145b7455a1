// Stand-in for UnityEngine.Behaviour: a component that can be switched on and off (a switched-off MonoBehaviour gets
// no frame calls).
namespace UnityEngine
{
	public class Behaviour : Component
	{
		public Behaviour()
		{
			enabled = true;
		}

		public bool enabled { get; set; }
	}
}
