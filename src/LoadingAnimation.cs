using UnityEngine;

/// <summary>
/// The loading indicator shown while a level or a screen loads. App shows it before a load (when
/// the caller asks for the animation), every Screen hides it when it wakes; animationPos is
/// where the indicator stands (callers set it to the button that started the load). The
/// stand-in draws nothing, so there is nothing to show or hide.
/// </summary>
public static class LoadingAnimation
{
	public static Vector2 animationPos
	{
		get;
		set;
	}

	/// <summary>
	/// level: a whole level is loading (true) or a screen over the current one (false).
	/// </summary>
	public static void ShowLoadingAnim(bool level, bool showAnimation)
	{
	}

	public static void HideLoadingAnim()
	{
	}
}
