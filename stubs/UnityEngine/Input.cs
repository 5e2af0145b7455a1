// Stand-in for UnityEngine.Input: mouse, keys and typed text as the host feeds them (Host.MouseMove/MouseButton/
// Key/TypeChars). "Down"/"Up" hold for the frame after the change and are cleared when that frame ends. No touches.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static bool[] s_mouse = new bool[3];
		static bool[] s_mouseDown = new bool[3];
		static bool[] s_mouseUp = new bool[3];
		static HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();
		static HashSet<KeyCode> s_keysUp = new HashSet<KeyCode>();
		static Touch[] s_touches = new Touch[0];

		static Input()
		{
			inputString = "";
		}

		public static Vector3 mousePosition { get; internal set; }
		public static string inputString { get; internal set; }
		public static int touchCount { get { return 0; } }
		public static Touch[] touches { get { return s_touches; } }

		public static bool GetMouseButton(int button)
		{
			return s_mouse[button];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return s_mouseDown[button];
		}

		public static bool GetMouseButtonUp(int button)
		{
			return s_mouseUp[button];
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_keysDown.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return s_keysUp.Contains(key);
		}

		internal static void SetMouseButton(int button, bool down)
		{
			if (s_mouse[button] != down)
			{
				s_mouse[button] = down;
				(down ? s_mouseDown : s_mouseUp)[button] = true;
			}
		}

		/// <summary>
		/// A key change here adds nothing to inputString, whereas in Unity, Return and Backspace
		/// also appear there as '\n' and '\b'.
		/// </summary>
		internal static void SetKey(KeyCode key, bool down)
		{
			if (down ? s_keys.Add(key) : s_keys.Remove(key))
			{
				(down ? s_keysDown : s_keysUp).Add(key);
			}
		}

		// At the end of each frame.
		internal static void ClearEdges()
		{
			for (int i = 0; i < 3; i++)
			{
				s_mouseDown[i] = false;
				s_mouseUp[i] = false;
			}
			s_keysDown.Clear();
			s_keysUp.Clear();
			inputString = "";
		}

		internal static void Reset()
		{
			ClearEdges();
			for (int i = 0; i < 3; i++)
			{
				s_mouse[i] = false;
			}
			s_keys.Clear();
			mousePosition = Vector3.zero;
		}
	}
}
