using UnityEngine;

/// <summary>
/// The loading indicator shown while a level or a screen loads. App shows it before a load (when
/// the caller asks for the animation), every Screen hides it when it wakes; animationPos is
/// where the indicator stands (callers set it to the button that started the load). The
/// stand-in draws nothing, so showing and hiding are logged.
/// </summary>
public static class LoadingAnimation
{
	private static Vector2 s_animationPos;
	private static bool s_visible;

	public static Vector2 animationPos
	{
		get { return s_animationPos; }
		set { s_animationPos = value; }
	}

	/// <summary>
	/// level: a whole level is loading (true) or a screen over the current one (false).
	/// </summary>
	public static void ShowLoadingAnim(bool level, bool showAnimation)
	{
		if (!showAnimation)
		{
			return;
		}
		s_visible = true;
		Debug.Log("loading " + (level ? "level" : "screen") + " (animation at " + s_animationPos.x + ", " + s_animationPos.y + ")");
	}

	public static void HideLoadingAnim()
	{
		if (s_visible)
		{
			s_visible = false;
			Debug.Log("loading done");
		}
	}
}
