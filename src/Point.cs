/// <summary>
/// Integer pair for screen and view sizes in pixels (App.screenSize, UI.viewSize, render texture sizes).
/// </summary>
public struct Point
{
	public int x;
	public int y;

	public Point(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	/// <summary>
	/// Float coordinates are truncated, as a cast to int does.
	/// </summary>
	public Point(float x, float y)
	{
		this.x = (int)x;
		this.y = (int)y;
	}

	public static bool operator ==(Point a, Point b)
	{
		return a.x == b.x && a.y == b.y;
	}

	public static bool operator !=(Point a, Point b)
	{
		return !(a == b);
	}

	public override bool Equals(object obj)
	{
		return obj is Point && (Point)obj == this;
	}

	public override int GetHashCode()
	{
		return x * 397 ^ y;
	}
}
