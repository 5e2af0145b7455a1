// Stand-in for UnityEngine.KeyCode: the keys the game reads, with Unity's values (letters are their lower-case
// character codes). The host's `key NAME` command names these.
namespace UnityEngine
{
	public enum KeyCode
	{
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		BackQuote = 96,
		E = 101,
		R = 114,
		KeypadEnter = 271,
		F11 = 292,
	}
}
