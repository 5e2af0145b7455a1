/*
 * Checks the console, the error log and the F11 screenshot by playing the game. StartAt starts it
 * on an app.ini text and makes the returned data folder the working directory; Host then presses
 * keys and types lines. Answers captures standard output, where the assertions look for
 * "[console]" replies. Dispose restores the directory, and xUnit builds a new instance for each
 * test.
 */
using System;
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

/// <summary>
/// The developer console (cheats), the F11 screenshot and the error log gameLogs.xml. With cheats on
/// the game writes gameLogs.xml to the working directory, so each test works in its data folder and
/// the directory is put back afterwards.
/// </summary>
public class ConsoleTests : IDisposable
{

	/// <summary>
	/// Read when xUnit constructs the instance, before StartAt moves anywhere, so Dispose returns
	/// to where the test began.
	/// </summary>
	readonly string m_workDir = Directory.GetCurrentDirectory();

	public void Dispose()
	{
		Directory.SetCurrentDirectory(m_workDir);
	}

	string StartAt(string appIni)
	{
		string folder = GameHarness.Start(null, appIni);
		Directory.SetCurrentDirectory(folder);
		return folder;
	}

	// The player opens the console unless an error has already opened it.
	static void OpenConsole()
	{
		if (!Console.visible)
		{
			Host.PressKey(KeyCode.BackQuote);
		}
	}

	// What reaches standard output (the console's answers) while `typing` runs; it is passed on too.
	static string Answers(System.Action typing)
	{
		// Kept so the finally block can restore it even when typing throws; in that case the
		// exception leaves through finally and nothing is returned.
		TextWriter stdout = System.Console.Out;
		StringWriter answers = new StringWriter();
		System.Console.SetOut(answers);
		try
		{
			typing();
		}
		finally
		{
			System.Console.SetOut(stdout);
			stdout.Write(answers.ToString());
		}
		return answers.ToString();
	}

	[Fact]
	public void PlayerOpensTheConsoleAndTypesCommands()
	{
		StartAt(GameHarness.CheatsIni);
		GameHarness.ToMainMenu("Bob");

		OpenConsole();
		string answers = Answers(() =>
		{
			Host.TypeText("setstate door_open true");
			Host.TypeText("setstate coins 3");
			Host.TypeText("loggamestates");
			Host.TypeText("texturesmemoryusage");
			Host.TypeText("loadlevel 1");
			Host.Step(Host.FrameStep);
		});

		Assert.Contains("[console] door_open is True", answers);
		Assert.Equal(3f, GameState.Get("coins"));
		// The count must be a positive integer without a leading zero, followed by two literal
		// question marks.
		Assert.Matches(@"\[console\] textures usage: [1-9][0-9]*\?\?", answers);
		Assert.Contains("[console] loading level 01_clinic_street", answers);
		Assert.NotNull(GameObject.Find("01_clinic_street"));
		Assert.Null(GameObject.Find("main_menu"));
	}

	[Fact]
	public void WrongLinesGetTheHandlersAnswersAndTheConsoleGoesOn()
	{
		StartAt(GameHarness.CheatsIni);
		GameHarness.ToMainMenu("Bob");

		OpenConsole();
		string answers = Answers(() =>
		{
			// Assert.Contains pins neither the order of the replies nor which line draws which
			// reply, only that each one appears.
			Host.TypeText("jump 3");
			Host.TypeText("loadlevel 01_clinic_street");
			Host.TypeText("loadlevel 2 ho");
			Host.TypeText("loadlevel 1 zoom x");
			Host.TypeText("setstate x");
			Host.TypeText("addtool nosuch");
			Host.TypeText("win");
			// No timer panel stands at the main menu: the handler throws.
			Host.TypeText("addtime");
			// The \b deletes the mistyped w, so setstate y hello arrives; y holding hello shows
			// that lines still run after the addtime failure.
			Host.TypeText("setstatw\be y hello");
		});

		Assert.Contains("[console] unknown command jump", answers);
		Assert.Contains("[console] first argument should be integer", answers);
		Assert.Contains("[console] level not found", answers);
		Assert.Contains("[console] sub level index should be integer", answers);
		Assert.Contains("[console] not enough arguments", answers);
		Assert.Contains("[console] tool nosuch does not exist", answers);
		Assert.Contains("[console] Win command error: screen is neither minigame or hidden object scene", answers);
		Assert.Equal("hello", GameState.Get("y"));
	}

	[Fact]
	public void TimerCommandsActivateThenChangeTheInGameTimer()
	{
		StartAt(GameHarness.CheatsIni);
		GameHarness.ToMainMenu("Bob");
		Host.Click("playButton");
		Host.Wait(2);
		Host.Click("checkBoxCasual");
		Host.Click("buttonOK");
		Host.Wait(3);

		OpenConsole();
		string answers = Answers(() =>
		{
			// The timer is not yet running, so this decrease only draws the not-activated reply;
			// the decrease after addtime moves the time.
			Host.TypeText("decreasetime 5");
			Host.TypeText("addtime");
			Host.TypeText("decreasetime 100");
		});

		Assert.Contains("[console] timer is not activated", answers);
		Assert.Contains("[console] timer activated", answers);
		// Five seconds below 2600 leave room for the timer running down before the check.
		Assert.InRange(TimerScale.instance.time, 2595f, 2600f);
	}

	[Fact]
	public void WithoutCheatsNoConsoleAndNoErrorLog()
	{
		string folder = StartAt("language = EN\n");
		string answers = Answers(() =>
		{
			Host.PressKey(KeyCode.BackQuote);
			Host.TypeText("loadlevel 1");
			Debug.LogError("door missing");
		});
		Assert.DoesNotContain("[console]", answers);
		Assert.False(File.Exists(Path.Combine(folder, "gameLogs.xml")));

		// Restarting the same folder with cheats puts gameLogs.xml where the test reads it.
		File.WriteAllText(Path.Combine(folder, "app.ini"), GameHarness.CheatsIni);
		GameHarness.Restart(folder);
		Debug.Log("plain line");
		Debug.LogError("door missing");

		Assert.True(Console.visible);
		XmlDocument log = new XmlDocument();
		log.Load(Path.Combine(folder, "gameLogs.xml"));
		// Selects the Log element whose Condition child holds the message; its type attribute
		// names the log level.
		XmlNode entry = log.SelectSingleNode("/Logs/Log[Condition='door missing']");
		Assert.Equal("Error", entry.Attributes["type"].Value);
		// A plain Debug.Log line is left out of the file.
		Assert.Null(log.SelectSingleNode("/Logs/Log[Condition='plain line']"));
	}

	[Fact]
	public void F11SavesTheNextNumberedPngToPictures()
	{
		string pictures = Path.Combine(StartAt("language = EN\n"), "Pictures");
		Directory.CreateDirectory(pictures);
		// With files numbered 7 and 3, the next is 8, one past the highest, not 4 filling the gap.
		File.WriteAllBytes(Path.Combine(pictures, App.PRODUCT_CODENAME + "_screenshot7.png"), new byte[0]);
		File.WriteAllBytes(Path.Combine(pictures, App.PRODUCT_CODENAME + "_screenshot3.png"), new byte[0]);

		// Points the pictures folder at the test's folder; cleared in finally so the variable does
		// not outlive the test.
		Environment.SetEnvironmentVariable("XDG_PICTURES_DIR", pictures);
		try
		{
			Host.PressKey(KeyCode.F11);
		}
		finally
		{
			Environment.SetEnvironmentVariable("XDG_PICTURES_DIR", null);
		}

		byte[] png = File.ReadAllBytes(Path.Combine(pictures, App.PRODUCT_CODENAME + "_screenshot8.png"));
		// The first four bytes of the PNG signature; ReadAllBytes already fails when screenshot8
		// is missing.
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, new byte[] { png[0], png[1], png[2], png[3] });
	}
}
