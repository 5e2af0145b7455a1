// The framework's namespace; every file sees it (App.cs names it, the others call LOG and ChangeType bare).
global using Towel;

namespace Towel;

/// <summary>
/// Plain log lines to standard output, tagged by kind.
/// </summary>
public static class LOG
{
	public static void Log(string s)
	{
		System.Console.WriteLine("[log] " + s);
	}

	public static void LogWarning(string s)
	{
		System.Console.WriteLine("[warning] " + s);
	}

	public static void LogError(string s)
	{
		System.Console.WriteLine("[error] " + s);
	}
}
