/*
 * Plays the intro, extras, credits, help, in-game menu and info window through Host clicks, key
 * presses and timed waits. Each test starts the game through GameHarness; some pass a callback
 * that receives a scene's root object, matches it by name, and either sets fields through SetField
 * or moves the scene forward on z. ToClinicStreet brings a fresh profile from the main menu into
 * the first level. ClickIn and MessageText reach children by path under a named root, so they act
 * on that window's own objects.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Extras, credits, help, in-game menu, info window and the intro movie, played through the game.
/// </summary>
public class ExtrasTests
{
	[Fact]
	public void IntroShowsItsSubtitlesAndItsSkipButtonLeadsToTheClinicStreet()
	{
		string folder = GameHarness.Start();
		File.WriteAllText(Path.Combine(folder, "localization.xml"),
			"<Localization><table_00_intro.srt>1\n00:00:00,500 --> 00:00:02,000\nLong ago,\nin a quiet town\n</table_00_intro.srt></Localization>");
		// Restart brings the game up again on the same folder, with the table file in place.
		GameHarness.Restart(folder);
		GameHarness.ToMainMenu("Bob");

		StringWriter output = new StringWriter();
		TextWriter stdout = System.Console.Out;
		System.Console.SetOut(output);
		try
		{
			Host.Click("playButton");
			Host.Wait(1);
			Host.Click("checkBoxRegular");
			Host.Click("buttonOK");
			// Two seconds cover the subtitle's whole window, from 0.5 s to 2 s.
			Host.Wait(2);
		}
		finally
		{
			System.Console.SetOut(stdout);
		}

		Assert.NotNull(GameObject.Find("movie_00_intro"));
		Assert.Contains("[subtitle] Long ago, in a quiet town", output.ToString());
		Assert.Null(GameObject.Find("01_clinic_street"));

		Host.Click("skip_button");
		Host.Wait(1);

		Assert.Null(GameObject.Find("movie_00_intro"));
		Assert.NotNull(GameObject.Find("01_clinic_street"));
	}

	[Fact]
	public void ExtrasPagesPicturesCopiesOneSetsAWallpaperAndStepsThroughTracks()
	{
		string folder = GameHarness.Start(root =>
		{
			if (root.name == "bonus_gameplay_screen")
			{
				foreach (ImageViewer viewer in root.GetComponentsInChildren<ImageViewer>(true))
				{
					// Each viewer, inactive ones included, gets three pictures named after itself:
					// imageIndex 0 to 2 shows textures _1 to _3, so index 2 shows
					// imageConceptViewer_3.
					SetField(viewer, "m_imageCount", 3);
					SetField(viewer, "m_resourcesPath", "extra");
					SetField(viewer, "m_texturesNamePrefix", viewer.name + "_");
				}
			}
		});
		GameHarness.ToMainMenu("Bob");
		// Not the collector's edition: the main menu keeps the Extras button away.
		Assert.Null(GameObject.Find("extrasButton"));

		App.LoadLevel("bonus_gameplay_screen");
		Host.Wait(1);
		ImageViewer concept = GameHarness.Find<ImageViewer>("imageConceptViewer");
		// At the first picture, Prev stays at index 0.
		Host.Click("btnPrev");
		Assert.Equal(0, concept.imageIndex);
		// Quick steps back and forth: each fade-out destroys its own picture, the one shown stays.
		Host.Click("btnNext");
		Host.Click("btnPrev");
		Host.Wait(1);
		Assert.Equal("imageConceptViewer_1", concept.CurrentImage.texture.name);
		Assert.Single(concept.GetComponentsInChildren<Sprite>(true));
		// Three Nexts from index 0 stop at the last index, 2; Prev then Next come back to it.
		Host.Click("btnNext");
		Host.Click("btnNext");
		Host.Click("btnNext");
		Host.Wait(1);
		Host.Click("btnPrev");
		Host.Click("btnNext");
		Host.Wait(1);
		Assert.Equal(2, concept.imageIndex);
		Assert.Equal("imageConceptViewer_3", concept.CurrentImage.texture.name);
		Assert.Single(concept.GetComponentsInChildren<Sprite>(true));

		string source = Path.Combine(folder, "Data", "extra_data", "concept_art");
		Directory.CreateDirectory(source);
		File.WriteAllText(Path.Combine(source, "imageConceptViewer_3.jpg"), "picture");
		// The copy lands in the user's real Pictures folder, outside the test folder, so it is
		// deleted in finally.
		string target = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), "imageConceptViewer_3.jpg");
		try
		{
			Host.Click("btnCopy");
			Host.Wait(1);
			Assert.Equal("picture", File.ReadAllText(target));
			Assert.StartsWith("The picture is saved to:\n", MessageText());
		}
		finally
		{
			File.Delete(target);
		}
		// The dialog is closed through its zone collider before the next button is pressed.
		ClickIn("message_dialog", "zone");
		Host.Wait(1);

		Host.Click("btnWallpaters");
		Host.Click("btnSet1");
		Host.Wait(1);
		Assert.Equal("The wallpaper is set.", MessageText());
		ClickIn("message_dialog", "zone");
		Host.Wait(1);

		Host.Click("btnMusic");
		MusicPlayer player = GameHarness.Find<MusicPlayer>("musicPlayer");
		Host.Click("btnNext");
		Assert.Equal(1, player.index);
		Host.Click("btnHome");
		Host.Wait(1);
		Assert.NotNull(GameObject.Find("main_menu"));
	}

	[Fact]
	public void CreditsScrollTheCreditsTableAndReturnToTheMainMenu()
	{
		GameHarness.Start(root =>
		{
			if (root.name == "credits")
			{
				// At 600 the table scrolls past, and the screen returns to the main menu, within
				// the four seconds waited.
				SetField(root.GetComponent<credits>(), "ScrollSpeed", 600f);
			}
		});
		GameHarness.ToMainMenu("Bob");

		Host.Click("creditsButton");
		Host.Wait(1);
		GameObject area = GameObject.Find("ScrolledArea");
		Assert.Equal(3, area.GetComponentsInChildren<TextMesh>().Length);
		Assert.Equal("Credits", area.GetComponentsInChildren<TextMesh>()[0].text);

		Host.Wait(4);
		Assert.Null(GameObject.Find("credits"));
		Assert.NotNull(GameObject.Find("main_menu"));
	}

	[Fact]
	public void HelpFromTheIngameMenuPagesThroughItsTextsAndEscapeClosesIt()
	{
		GameHarness.Start(root =>
		{
			if (root.name == "main_menu_help")
			{
				// The help scene stands in front of the in-game menu and holds two pages.
				SetField(root.GetComponent<MainMenuHelp>(), "m_pageCount", 2);
				root.transform.position = new Vector3(0, 0, -8000);
			}
		});
		ToClinicStreet();
		Host.Click("menuButton");
		Host.Click("btnHelp");
		Host.Wait(1);

		TextMesh page = GameHarness.Find<TextMesh>("pageIndexText");
		TextMesh text = GameHarness.Find<TextMesh>("textMesh");
		Assert.Equal("1/2", page.text);
		Assert.StartsWith("Click the objects", text.text);
		Host.Click("btnRight");
		Host.Wait(1);
		Assert.Equal("2/2", page.text);
		Assert.StartsWith("In a hidden-object scene", text.text);

		// Escape closes only the help and leaves the in-game menu on top of the screen stack.
		Host.PressKey(KeyCode.Escape);
		Host.Wait(1);
		Assert.Null(GameObject.Find("main_menu_help"));
		Assert.Same(GameHarness.Find<IngameMenuScreen>("ingame_menu"), App.screenStack.Top());
	}

	[Fact]
	public void IngameMenuContinuesOpensOptionsAndLeavesForTheMainMenuAfterItsQuestionThenPlayComesBack()
	{
		GameHarness.Start();
		ToClinicStreet();

		Host.Click("menuButton");
		Host.Wait(1);
		Host.Click("btnContinue");
		Host.Wait(1);
		Assert.Null(GameObject.Find("ingame_menu"));

		Host.Click("menuButton");
		Host.Click("btnOptions");
		Host.Wait(1);
		Assert.NotNull(GameObject.Find("options"));
		Host.Click("close");
		Host.Wait(1);
		Assert.Null(GameObject.Find("options"));

		// No menuButton click comes first: after options closes, the in-game menu is still open.
		Host.Click("btnMainMenu");
		Host.Wait(1);
		Assert.Equal("Do you want to exit to the main menu?", GameHarness.Find<TextMesh>("question").text);
		// No keeps the level loaded; the Yes below leaves it for the main menu.
		Host.Click("no");
		Host.Wait(1);
		Assert.NotNull(GameObject.Find("01_clinic_street"));
		Host.Click("btnMainMenu");
		Host.Click("yes");
		Host.Wait(2);
		Assert.Null(GameObject.Find("01_clinic_street"));
		Assert.NotNull(GameObject.Find("main_menu"));

		// Play again: the in-game panel stands over the level and its menu button works.
		Host.Click("playButton");
		Host.Wait(2);
		Assert.Equal("01_clinic_street", App.screenStack.Top().name);
		Assert.True(Host.Click("menuButton"));
		Host.Wait(1);
		Assert.Equal("ingame_menu", App.screenStack.Top().name);
	}

	[Fact]
	public void InfoWindowShowsItsTextAndItsCloseButtonClosesItAndCallsBack()
	{
		// The window's scene stands in front of the panels.
		GameHarness.Start(root =>
		{
			if (root.name == "info_window")
			{
				root.transform.position = new Vector3(0, 0, -8000);
			}
		});
		ToClinicStreet();
		// The callback sets this to the window it receives, so it stays null until the close
		// button is clicked.
		InfoWindowScreen closed = null;

		InfoWindowScreen.Show("Put the queens so that none attacks another.", window => closed = window);
		Host.Wait(1);
		Assert.Equal("Put the queens so that none attacks another.", GameHarness.Find<TextMesh>("content").text);
		Assert.Null(closed);
		// ClickIn aims at the closeButton under info_window itself.
		ClickIn("info_window", "closeButton");
		Host.Wait(1);

		Assert.NotNull(closed);
		Assert.Null(GameObject.Find("info_window"));
		// Closing the window returns the level scene to the top of the stack.
		Assert.IsType<Scene_01_clinic_street>(App.screenStack.Top());
	}

	/// <summary>
	/// A first game: Play, the regular mode, the intro skipped.
	/// </summary>
	static void ToClinicStreet()
	{
		GameHarness.ToMainMenu("Bob");
		Host.Click("playButton");
		Host.Wait(1);
		Host.Click("checkBoxRegular");
		Host.Click("buttonOK");
		Host.Wait(2);
		Host.Click("skip_button");
		Host.Wait(2);
	}

	static string MessageText()
	{
		return GameObject.Find("message_dialog").transform.Find("text").GetComponent<TextMesh>().text;
	}

	static void ClickIn(string root, string name)
	{
		// Clicks the centre of the child's collider bounds; only x and y are passed on.
		Vector3 p = GameObject.Find(root).transform.Find(name).GetComponent<Collider>().bounds.center;
		Host.Click(p.x, p.y);
	}

	static void SetField(object target, string name, object value)
	{
		// Public and non-public instance fields alike; for a name not found GetField returns null,
		// and SetValue then throws NullReferenceException.
		target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}
}
