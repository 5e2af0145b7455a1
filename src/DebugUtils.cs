/// <summary>
/// Debug messages of the framework, written to standard output.
/// </summary>
public static class DebugUtils
{
	public static void Log(string s)
	{
		System.Console.WriteLine("[debug] " + s);
	}

	public static void LogError(string s)
	{
		System.Console.WriteLine("[debug error] " + s);
	}
}
