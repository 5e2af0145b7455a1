using UnityEngine;

/// <summary>
/// The visible part of the 1920x1080 design screen. viewSize is the width and height actually shown
/// (1440x1080 on a 4:3 display); leftSide and rightSide are the design x where the view starts and ends.
/// </summary>
public static class UI
{
	private static Point s_viewSize = new Point(1920, 1080);

	public static Point viewSize
	{
		get { return s_viewSize; }
		set { s_viewSize = value; }
	}

	public static bool wide
	{
		get;
		set;
	}

	/// <summary>
	/// Centre of the design screen.
	/// </summary>
	public static Vector2 middle
	{
		get { return new Vector2(App.ScreenWidth / 2f, App.ScreenHeight / 2f); }
	}

	/// <summary>
	/// For example 240 when a 1440 wide view shows the middle of the 1920 wide screen, 0 on a wide display.
	/// </summary>
	public static float leftSide
	{
		get { return (App.ScreenWidth - s_viewSize.x) / 2f; }
	}

	public static float rightSide
	{
		get { return App.ScreenWidth - leftSide; }
	}
}
