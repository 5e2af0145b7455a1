using UnityEngine;

/// <summary>
/// The game's input entry point, over UnityEngine.Input. Touch gestures (multi-tap, pinch zoom) never
/// happen on the desktop, so they report false.
/// </summary>
public static class Input
{
	public static Vector3 mousePosition
	{
		get { return UnityEngine.Input.mousePosition; }
	}

	public static bool GetKeyDown(KeyCode key)
	{
		return UnityEngine.Input.GetKeyDown(key);
	}

	public static bool GetKeyUp(KeyCode key)
	{
		return UnityEngine.Input.GetKeyUp(key);
	}

	public static bool GetMouseButton(int button)
	{
		return UnityEngine.Input.GetMouseButton(button);
	}

	public static bool GetMouseButtonDown(int button)
	{
		return UnityEngine.Input.GetMouseButtonDown(button);
	}

	public static bool GetMouseButtonUp(int button)
	{
		return UnityEngine.Input.GetMouseButtonUp(button);
	}

	/// <summary>
	/// A tap with the given number of fingers, taps and touch phase; no touches on the desktop.
	/// </summary>
	public static bool MultiTap(int fingers, int taps, int phase)
	{
		return false;
	}

	/// <summary>
	/// A two-finger pinch; factor stays 1 (no zoom) on the desktop.
	/// </summary>
	public static bool ZoomGestur(out float factor)
	{
		float delta;
		return ZoomGestur(out factor, out delta);
	}

	public static bool ZoomGestur(out float factor, out float delta)
	{
		factor = 1;
		delta = 0;
		return false;
	}
}
