/*
 * Starts a fresh game through GameHarness for each test, sometimes in a folder given app ini text
 * and extra files. It then restarts from the same folder to check what was read or saved. Time
 * passes only through Host.Wait and Host.Step, so the waits are checkpoints in the start sequence:
 * logos, loading and then the menu.
 */
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

/// <summary>
/// The start and the shell: language and tables, logos, the name prompt, saved profiles, the
/// profiles, options and pause screens, mode select, Play and Exit.
/// </summary>
public class ShellTests
{
	[Fact]
	public void LanguageComesFromAppIniAndTablesFromLocalizationXmlOrResources()
	{
		string folder = GameHarness.Folder("language = FR\n");
		// Strings come from table_common. Tool names come from table_tools.
		File.WriteAllText(Path.Combine(folder, "localization.xml"),
			"<Localization><table_common><string key=\"want_to_exit\">Quitter ?</string></table_common>"
			+ "<table_tools><string key=\"01_car_key\">Clef</string></table_tools></Localization>");
		GameHarness.Restart(folder);
		Assert.Equal(Localization.Language.FR, Localization.currentLanguage);
		Assert.Equal("Quitter ?", Localization.GetString("want_to_exit"));
		Assert.Equal("Clef", Tools.Registered()["01_car_key"].localizedName);

		// An unknown language falls back to EN and to the built-in English strings.
		GameHarness.Restart(GameHarness.Folder("language = XX\n"));
		Assert.Equal(Localization.Language.EN, Localization.currentLanguage);
		Assert.Equal("Do you want to exit the game?", Localization.GetString("want_to_exit"));
	}

	[Fact]
	public void WithoutSoundTheWarningComesFirstAndClosesByItselfBeforeTheLogos()
	{
		string folder = GameHarness.Start();
		// The hook turns audio off before the start runs.
		GameHarness.Restart(folder, null, () => AudioSystem.AudioEnabled = false);
		Host.Step(Host.FrameStep);

		Assert.Equal("message_dialog", App.screenStack.Top().name);
		Assert.Equal(Localization.GetString("no_sound_card"), Text("message_dialog"));
		Assert.Null(GameObject.Find("publisher_logo"));
		// The warning closes by itself within 7.2 s, and only then do the logos begin.
		Host.Wait(7.2f);
		Assert.NotNull(GameObject.Find("publisher_logo"));
	}

	[Fact]
	public void EachSplashLogoShowsInTurnThenTheLogosGoOnToTheMainMenu()
	{
		GameHarness.Start();
		Host.Wait(1);
		Assert.NotNull(GameObject.Find("evmelin_logo"));

		string folder = GameHarness.Folder("language = EN\n");
		// The two logo files are empty. The order checked below is the publisher logo by 5 s, then
		// evmelin by 7 s, loading by 11 s and the menu by 14 s.
		File.WriteAllText(Path.Combine(folder, "splash.ini"), "logo1 = a.png\nlogo2 = b.png\n");
		File.WriteAllBytes(Path.Combine(folder, "a.png"), new byte[0]);
		File.WriteAllBytes(Path.Combine(folder, "b.png"), new byte[0]);
		GameHarness.Restart(folder);
		Host.Wait(5);
		Assert.NotNull(GameObject.Find("publisher_logo"));
		Host.Wait(2);
		Assert.NotNull(GameObject.Find("evmelin_logo"));
		Host.Wait(4);
		Assert.NotNull(GameObject.Find("loading_screen").GetComponentInChildren<CompositionSequence>());
		Host.Wait(3);
		Assert.NotNull(GameObject.Find("main_menu"));
	}

	[Fact]
	public void AFirstGameAsksTheModeAndTheNextStartContinuesAtTheSavedLevel()
	{
		string folder = GameHarness.Start();
		GameHarness.ToMainMenu("Bob");
		Host.Click("playButton");
		Host.Wait(1);
		// Expert is stored as gameType 2, as the check after the restart shows.
		Host.Click("checkBoxExpert");
		Host.Click("buttonOK");
		Host.Wait(1);
		Assert.NotNull(GameObject.Find("00_intro"));
		Assert.NotNull(IngamePanel.instance);
		GameState.Set("SOME_FLAG", 3);
		App.LoadLevel("01_clinic_street");
		Host.Wait(1);

		GameHarness.Restart(folder);
		// The 8 s covers the logos. Because a profile is saved, no name prompt appears and Play
		// goes straight to the saved level.
		Host.Wait(8);
		Assert.Null(GameObject.Find("newProfile"));
		Assert.Equal("Bob", Profiles.current.name);
		Assert.Equal(2, Profiles.current.options.gameType);
		Assert.Equal(3, GameState.Get("SOME_FLAG"));
		Host.Click("playButton");
		Host.Wait(1);
		Assert.Null(GameObject.Find("mode_select"));
		Assert.NotNull(GameObject.Find("01_clinic_street"));
	}

	[Fact]
	public void ADamagedProfileIsReportedThenTheNamePromptWaitsForAName()
	{
		string folder = GameHarness.Start();
		File.WriteAllText(Path.Combine(Profiles.GetSavePath(), "Junk.profile"), "#$%^ not a profile");
		GameHarness.Restart(folder);
		Host.Wait(7.5f);

		// The message starts with the damaged profile's name in quotes.
		Assert.StartsWith("\"Junk\" ", Text("message_dialog"));
		Host.Click("zone");
		Host.Wait(1);
		Assert.Empty(Profiles.corruptProfiles);
		// An empty name is refused. The prompt stays with no current profile, and the damaged file
		// is left on disk as the only .profile file.
		Host.TypeText("");
		Host.Wait(1);
		Assert.Equal("newProfile", App.screenStack.Top().name);
		Assert.Null(Profiles.current);
		Assert.Equal("Junk.profile", Path.GetFileName(Assert.Single(Directory.GetFiles(Profiles.GetSavePath(), "*.profile"))));
		Host.TypeText("Bob");
		Host.Wait(1);
		Assert.Equal("main_menu", App.screenStack.Top().name);
		Assert.Equal("Bob", Profiles.current.name);
	}

	[Fact]
	public void TheProfilesScreenMakesChoosesAndDeletesProfiles()
	{
		string folder = GameHarness.Start();
		GameHarness.ToMainMenu("Bob");
		Host.Click("btnProfile");
		Host.Wait(1);
		Host.Click("new");
		Host.Wait(1);
		Host.TypeText("Ann");
		Host.Wait(1);
		Assert.Equal("Ann", Profiles.current.name);

		Host.Click("profile_Bob");
		Host.Click("choose");
		Host.Wait(1);
		Assert.Null(GameObject.Find("profiles"));
		// The menu shows the chosen name in capitals, and profiles.xml records it as current.
		Assert.Equal("BOB", GameHarness.Find<TextMesh>("playerName").text);
		Assert.Contains("current=\"Bob\"", File.ReadAllText(Path.Combine(Profiles.GetSavePath(), "profiles.xml")));

		Host.Click("btnProfile");
		Host.Wait(1);
		// Two deletes remove both profiles. With none left, the profiles screen stays open after
		// close and the shown name is empty.
		Host.Click("delete");
		Host.Click("delete");
		Host.Click("close");
		Host.Wait(1);
		Assert.Empty(Profiles.all);
		Assert.NotNull(GameObject.Find("profiles"));
		Assert.Equal("", GameHarness.Find<TextMesh>("playerName").text);
		Assert.Empty(Directory.GetFiles(Path.Combine(folder, "save"), "*.profile"));
	}

	[Fact]
	public void AFinishedGameAsksToPlayAgainAndStartsOverWithTheModeSelect()
	{
		GameHarness.Start();
		GameHarness.ToMainMenu("Bob");
		Profiles.current.options.gameType = 1;
		// The completion flag makes Play ask to play again instead of continuing.
		GameState.Set("STANDART_GAME_HAS_COMPLETE");
		Host.Click("playButton");
		Host.Wait(1);
		Assert.Equal(Localization.GetString("want_play_again"), GameHarness.Find<TextMesh>("question").text);

		Host.Click("yes");
		Host.Wait(1);
		Assert.False(GameState.Has("STANDART_GAME_HAS_COMPLETE"));
		Assert.Equal("mode_select", App.screenStack.Top().name);
	}

	[Fact]
	public void ExitAsksThenQuitsAndTheQuitSavesTheProfile()
	{
		string folder = GameHarness.Start();
		GameHarness.ToMainMenu("Bob");
		Host.Click("exitButton");
		Host.Wait(1);
		// "no" keeps the game running on the menu.
		Host.Click("no");
		Host.Wait(1);
		Assert.False(Host.quitRequested);
		Assert.Equal("main_menu", App.screenStack.Top().name);

		GameState.Set("SOME_FLAG");
		Host.Click("exitButton");
		Host.Wait(1);
		// The quit writes the profile, which is why the flag set just before it is found in
		// Bob.profile.
		Host.Click("yes");
		Assert.True(Host.quitRequested);
		Assert.Contains("SOME_FLAG", File.ReadAllText(Path.Combine(folder, "save", "Bob.profile")));
	}

	[Fact]
	public void AFirstStartIsFullscreenAndTheOptionsSwitchToAWindowKeptInTheProfile()
	{
		string folder = GameHarness.Start();
		GameHarness.ToMainMenu("Bob");
		Assert.True(UnityEngine.Screen.fullScreen);
		Host.Click("optionsButton");
		Host.Wait(1);
		Host.Click("fullScreen");
		Host.Click("close");
		Host.Wait(1);

		Assert.False(UnityEngine.Screen.fullScreen);
		Assert.Equal("main_menu", App.screenStack.Top().name);
		// The window choice is written into the profile.
		Assert.Contains("fullScreen=\"false\"", File.ReadAllText(Path.Combine(folder, "save", "Bob.profile")));
	}

	[Fact]
	public void LosingTheFocusPausesAndMutesAndGettingItBackResumes()
	{
		GameHarness.Start();
		GameHarness.ToMainMenu("Bob");
		AudioSystem.PlayMusic("forest");
		Host.Wait(1);
		AudioItem music = AudioSystem.Instance.currentMusic;
		float heard = music.volume;
		Assert.True(heard > 0f);
		Host.Focus(false);
		Host.Wait(1);
		Assert.Equal("pause_screen", App.screenStack.Top().name);
		Assert.Equal(0f, music.volume);

		// Frozen while away, the music comes back as loud as it was.
		Host.Focus(true);
		// The volume is back the moment focus returns, before any frame passes. The pause screen
		// is gone a second later.
		Assert.Equal(heard, music.volume);
		Host.Wait(1);
		Assert.Equal("main_menu", App.screenStack.Top().name);
		Assert.Null(PauseScreen.instance);
	}

	static string Text(string screen)
	{
		// Reads the TextMesh of the child named "text" under the named screen object.
		return GameObject.Find(screen).transform.Find("text").GetComponent<TextMesh>().text;
	}
}
