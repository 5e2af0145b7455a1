using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game for a test as the example does, in a fresh data folder, after wiping the
/// engine stand-in and the game's static state left by the test before.
/// </summary>
public static class GameHarness
{
	/// <summary>
	/// app.ini with the developer switch on: the console and gameLogs.xml.
	/// </summary>
	public const string CheatsIni = "language = EN\nCommandLineInit = 1953658213\n";

	public static string Start(Action<GameObject> sceneContent = null, string appIni = "language = EN\n")
	{
		string folder = Folder(appIni);
		Restart(folder, sceneContent);
		return folder;
	}

	/// <summary>
	/// A fresh data folder with this app.ini and no publisher logos.
	/// </summary>
	public static string Folder(string appIni)
	{
		string folder = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(folder, "Data"));
		File.WriteAllText(Path.Combine(folder, "app.ini"), appIni);
		File.WriteAllText(Path.Combine(folder, "splash.ini"), "");
		return folder;
	}

	/// <summary>
	/// A line typed into the developer console, as a tester types it (an error logged before may
	/// have opened the console already), then the console closed.
	/// </summary>
	public static void ConsoleLine(string line)
	{
		if (!global::Console.visible)
		{
			Host.PressKey(KeyCode.BackQuote);
		}
		Host.TypeText(line);
		Host.PressKey(KeyCode.BackQuote);
	}

	/// <summary>
	/// A new start over the same data folder, as a player starting the game again.
	/// </summary>
	public static void Restart(string folder, Action<GameObject> sceneContent = null, System.Action beforeBoot = null)
	{
		Host.Reset();
		ResetStatics();
		Host.SetResourcesFolder(ResourcesFolder());
		if (sceneContent != null)
		{
			Host.levelBuilt += sceneContent;
		}
		if (beforeBoot != null)
		{
			beforeBoot();
		}
		Program.Boot(folder);
		Host.Step(Host.FrameStep);
	}

	// The repository's Resources folder, wherever the tests run from.
	static string ResourcesFolder([CallerFilePath] string file = "")
	{
		return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", "..", "Resources"));
	}

	/// <summary>
	/// Runs every static initializer of the game again, as a new process would.
	/// </summary>
	static void ResetStatics()
	{
		foreach (Type type in typeof(App).Assembly.GetTypes())
		{
			if (type.IsGenericTypeDefinition || type.IsInterface)
			{
				continue;
			}
			ResetType(type);
			if (type.BaseType != null && type.BaseType.IsGenericType && type.BaseType.Assembly == type.Assembly)
			{
				ResetType(type.BaseType);
			}
		}
	}

	static void ResetType(Type type)
	{
		foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
		{
			if (!field.IsLiteral)
			{
				field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			}
		}
		if (type.TypeInitializer != null)
		{
			type.TypeInitializer.Invoke(null, null);
		}
	}

	/// <summary>
	/// The first start's way to the main menu: logos, then the name prompt answered with `name`.
	/// </summary>
	public static void ToMainMenu(string name = "Tester")
	{
		Host.Wait(8);
		Host.TypeText(name);
		Host.Wait(1);
	}

	public static T Find<T>(string name) where T : Component
	{
		GameObject go = GameObject.Find(name);
		return go != null ? go.GetComponent<T>() : null;
	}
}
