using UnityEngine;
using Xunit;

public class DiaryTests
{
	const System.Reflection.BindingFlags Private = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;

	[Fact]
	public void DiaryFoundInTheKeyholeOpensInTheDiaryScreenAndIsKept()
	{
		string folder = GameHarness.Start(BuildPanels, GameHarness.CheatsIni);
		GameHarness.ToMainMenu("Bob");
		GameHarness.ConsoleLine("setstate 06_zoom_hole_trigger_zoneOpenPlate true");
		EnterKeyhole();

		Assert.True(Host.Click("zoneFindDiary"));
		Host.Wait(2);
		Journal journal = Profiles.current.journal;
		Assert.Equal(new string[] { "chapter_01_1", "chapter_01_2", "chapter_01_3", "chapter_01_4", "chapter_01_5",
			"chapter_12_1", "chapter_12_2", "chapter_12_3", "chapter_12_4" }, journal.findedPages.ToArray());
		Assert.Equal(2f, GameState.Get("dary_chapter_count"));
		Assert.True((bool)GameState.Get("diary_new_page"));

		Assert.True(Host.Click("zoneDiary"));
		Host.Wait(2);
		Assert.Equal("diary_screen", App.screenStack.Top().name);
		Assert.False(GameHarness.Find<Button>("buttonLeft").visible);
		Assert.True(GameHarness.Find<Button>("buttonRight").visible);
		Assert.True(Host.Click("buttonRight"));
		Host.Wait(1.5f);
		Assert.Equal("chapter_01_2", journal.currentPage);
		Assert.True(Host.Click("buttonClose"));
		Host.Wait(2);
		Assert.Equal("06_zoom_hole", App.screenStack.Top().name);
		Assert.True(IngamePanel.instance.diaryZone.visible);

		// Leaving for the next location saves the profile; a new start reads the diary back.
		Assert.True(Host.Click("close_button"));
		Host.Wait(1);
		Assert.True(Host.Click("portal_07_tv"));
		Host.Wait(2);
		GameHarness.Restart(folder, BuildPanels);
		Host.Wait(8);
		Assert.Equal("Bob", Profiles.current.name);
		Assert.Equal(9, Profiles.current.journal.findedPages.Count);
		Assert.Equal("chapter_01_2", Profiles.current.journal.currentPage);
	}

	[Fact]
	public void TwelfthClockPartCompletesTheClockAndGivesItsTool()
	{
		GameHarness.Start(BuildPanels, GameHarness.CheatsIni);
		GameHarness.ToMainMenu("Bob");
		// Earlier play: the diary taken from the keyhole, the clock found and eleven of its parts.
		GameState.Set("06_zoom_hole_trigger_zoneFindDiary");
		GameState.Set("clock_found", true);
		for (int i = 1; i < 12; i++)
		{
			GameState.Set("clock_parts_found_" + i);
		}
		EnterKeyhole();

		Assert.True(Host.Click("zoneClock"));
		Host.Wait(2);
		Assert.Equal("clock_screen", App.screenStack.Top().name);
		CompositionSequence[] parts = PartsOnClock();
		Assert.False(parts[0].visible);
		Assert.True(System.Array.TrueForAll(parts, p => p == parts[0] || p.visible));
		Assert.False(GameState.Has("clock_ful"));
		Assert.True(Host.Click("portalBack"));
		Host.Wait(2);
		Assert.Equal("06_dreamworld_1", App.screenStack.Top().name);

		Assert.True(Host.Click("zoneZoomHole"));
		Host.Wait(2);
		Assert.True(Host.Click("zoneFindChip"));
		Host.Wait(4);
		Assert.True(GameState.Has("clock_ful"));
		Assert.True(GameState.Has("find_achievements_part_11"));
		Assert.True(Tools.Have("36_clock"));
		Assert.False(IngamePanel.instance.clockZone.visible);
	}

	[Fact]
	public void AchievementEarnedByTheDiaryShowsOnTheAchievementsScreen()
	{
		GameHarness.Start(BuildPanels, GameHarness.CheatsIni);
		GameHarness.ToMainMenu("Bob");
		// Six chapters found before; the keyhole diary brings two more, the eighth earns part 7.
		GameState.Set("dary_chapter_count", 6f);
		GameState.Set("06_zoom_hole_trigger_zoneOpenPlate");
		EnterKeyhole();
		Assert.True(Host.Click("zoneFindDiary"));
		Host.Wait(2);
		Assert.True(GameState.Has("find_achievements_part_7"));
		Assert.NotNull(GameObject.Find("achievements_panel"));
		Host.Wait(6);
		Assert.Null(GameObject.Find("achievements_panel"));

		App.LoadLevel("main_menu");
		Host.Wait(2);
		Assert.True(Host.Click("achievementsButton"));
		Host.Wait(2);
		Assert.Equal("achievements_screen", App.screenStack.Top().name);
		Assert.False(GameObject.Find("shadow_7").GetComponent<Sprite>().visible);
		Assert.True(GameObject.Find("shadow_6").GetComponent<Sprite>().visible);
		Assert.Equal("Eight chapters of the diary read", HoverText("zone_8"));
		Assert.Equal("Find the way into the first dream", HoverText("zone_1"));
	}

	static string HoverText(string zone)
	{
		Vector3 p = GameObject.Find(zone).transform.position;
		Host.MouseMove(p.x, p.y);
		Host.Step(Host.FrameStep);
		return GameObject.Find("message").GetComponent<TextMesh>().text;
	}

	[Fact]
	public void BeholderEyeShownThenCollectedCountsForTheLevelAndTheScore()
	{
		GameHarness.Start(BuildPanels, GameHarness.CheatsIni);
		GameHarness.ToMainMenu("Bob");
		App.StartPlaying("06_dreamworld_1");
		Host.Wait(1);
		Assert.True(Host.Click("zoneBenny"));
		Host.Wait(8);
		// Two of the level's three eyes found before, and the timer running with room to grow.
		GameState.Set("found_level_06_beholders", 2f);
		GameHarness.ConsoleLine("addtime");
		GameHarness.ConsoleLine("decreasetime 1000");
		Host.Wait(2);
		float before = TimerScale.instance.time;

		Assert.True(Host.Click("zoneBeholder2Hide"));
		Host.Wait(1);
		Assert.True(GameState.Has("show_big_beholder_2"));
		Assert.False(GameState.Has("find_beholder_2"));
		Assert.True(Host.Click("zoneBeholder2Idle"));
		Host.Wait(3);
		Assert.True(GameState.Has("find_beholder_2"));
		Assert.Equal(3f, GameState.Get("found_level_06_beholders"));
		Assert.Equal(1f, GameState.Get("beholder_score"));
		Assert.Equal(3f, GameState.Get("level_06_beholders"));
		// The level's last eye: 15 s and 60 s more, less the seconds waited.
		Assert.InRange(TimerScale.instance.time, before + 70f, before + 75f);

		// Back in the level the collected eye stays gone and is not counted again.
		App.LoadLevel("06_dreamworld_1");
		Host.Wait(2);
		Assert.False(GameHarness.Find<ActiveZone>("zoneBeholder2Idle").visible);
		Host.Click("zoneBeholder2Hide");
		Host.Wait(1);
		Assert.False(GameHarness.Find<ActiveZone>("zoneBeholder2Idle").visible);
		Assert.Equal(1f, GameState.Get("beholder_score"));
	}

	[Fact]
	public void TimerRunsDownAndTheShopAddsTimeHintsOrUnlimitedModeKeptAfterARestart()
	{
		string folder = GameHarness.Start(BuildPanels, GameHarness.CheatsIni);
		GameHarness.ToMainMenu("Bob");
		App.StartPlaying("06_dreamworld_1");
		Host.Wait(1);
		GameHarness.ConsoleLine("addtime");
		Host.Wait(10);
		TimerScale timer = TimerScale.instance;
		Assert.True(GameState.Has("timer_activated"));
		Assert.InRange(timer.time, 2680f, 2695f);
		GameHarness.ConsoleLine("decreasetime 1000");
		Host.Wait(2);
		float before = timer.time;
		int hints = IngamePanel.instance.hintsCount;

		Assert.True(Host.Click("plus_button"));
		Host.Wait(1);
		Assert.Equal("shop_window", App.screenStack.Top().name);
		Assert.True(Host.Click("zonePurchase1"));
		Host.Wait(2);
		Assert.InRange(timer.time, before + 290f, before + 300f);
		Assert.Equal(hints + 2, IngamePanel.instance.hintsCount);

		Assert.True(Host.Click("zonePurchase4"));
		Host.Wait(1);
		Assert.True(GameState.Has("unlimited_mode_enabled"));
		Assert.False(TimerScale.visible);
		float stopped = timer.time;
		Host.Wait(2);
		Assert.Equal(stopped, timer.time);
		Assert.True(Host.Click("close_button"));
		Host.Wait(1);
		Assert.Equal("06_dreamworld_1", App.screenStack.Top().name);

		// Quit and start again: the hints bought and the time left are kept.
		Host.Run(new System.IO.StringReader("quit\n"));
		GameHarness.Restart(folder, BuildPanels);
		Host.Wait(8);
		App.StartPlaying("06_dreamworld_1");
		Host.Wait(1);
		Assert.Equal(hints + 2, IngamePanel.instance.hintsCount);
		Assert.Equal(stopped, TimerScale.instance.time, 1);
	}

	// A part found in a close-up plays on the clock screen, whose way back leads to the location.
	[Fact]
	public void AClockPartJustFoundPlaysOnTheClockAndTheWayBackWorks()
	{
		GameHarness.Start(BuildPanels, GameHarness.CheatsIni);
		GameHarness.ToMainMenu("Bob");
		GameState.Set("06_zoom_hole_trigger_zoneFindDiary");
		GameState.Set("clock_found", true);
		EnterKeyhole();
		Assert.True(Host.Click("zoneFindChip"));
		Host.Wait(4);

		Assert.True(Host.Click("zoneClock"));
		Host.Wait(2);
		Assert.Equal("clock_screen", App.screenStack.Top().name);
		Assert.True(PartsOnClock()[0].visible);
		Assert.False(GameState.Has("last_clock_part"));
		Assert.True(Host.Click("portalBack"));
		Host.Wait(2);
		Assert.Equal("06_dreamworld_1", App.screenStack.Top().name);
	}

	// Coming back to the mailbox after its page was taken marks the chapter that page belongs to.
	[Fact]
	public void MailboxRevisitedAfterItsPageMarksChapterEight()
	{
		GameHarness.Start(BuildPanels, GameHarness.CheatsIni);
		GameHarness.ToMainMenu("Bob");
		GameState.Set("32_zoom_mailbox_trigger_zoneFindPage");
		App.StartPlaying("32_zoom_mailbox");
		Host.Wait(2);

		Assert.Contains(Profiles.current.journal.findedPages, page => page.StartsWith("chapter_08"));
		Assert.DoesNotContain(Profiles.current.journal.findedPages, page => page.StartsWith("chapter_02"));
	}

	static CompositionSequence[] PartsOnClock()
	{
		return (CompositionSequence[])typeof(ClockScreen).GetField("m_animFound", Private).GetValue(GameHarness.Find<ClockScreen>("clock_screen"));
	}

	// Play from the main menu into the first dreamworld, wake Benny, open the keyhole close-up.
	static void EnterKeyhole()
	{
		App.StartPlaying("06_dreamworld_1");
		Host.Wait(1);
		Assert.True(Host.Click("zoneBenny"));
		Host.Wait(8);
		Assert.True(Host.Click("zoneZoomHole"));
		Host.Wait(2);
		Assert.Equal("06_zoom_hole", App.screenStack.Top().name);
	}

	// The panels' named parts as their scenes hold them.
	static void BuildPanels(GameObject root)
	{
		if (root.GetComponent<AchievementsScreen>() != null)
		{
			// Twelve achievements: picture, shadow and hover zone "zone_N" (N counted from 1) each.
			Sprite[] layers = new Sprite[12];
			Sprite[] shadows = new Sprite[12];
			ActiveZone[] zones = new ActiveZone[12];
			for (int i = 0; i < 12; i++)
			{
				layers[i] = AddChild<Sprite>(root, "achievement_" + i);
				shadows[i] = AddChild<Sprite>(root, "shadow_" + i);
				zones[i] = AddChild<ActiveZone>(root, "zone_" + (i + 1));
				zones[i].transform.localPosition = new Vector3(150 + i * 140, 400, -10);
				zones[i].gameObject.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
			}
			AchievementsScreen screen = root.GetComponent<AchievementsScreen>();
			typeof(AchievementsScreen).GetField("m_layersAcievements", Private).SetValue(screen, layers);
			typeof(AchievementsScreen).GetField("m_layerAchievemrntsShadow", Private).SetValue(screen, shadows);
			typeof(AchievementsScreen).GetField("m_zonesAchievements", Private).SetValue(screen, zones);
		}
		if (root.GetComponent<ShopWindow>() != null)
		{
			// The four offers side by side in the middle of the window.
			for (int i = 1; i <= 4; i++)
			{
				MoveTo(root, "zonePurchase" + i, 300 + i * 250, 500);
			}
		}
		if (root.GetComponent<ClockScreen>() != null)
		{
			// The twelve places of the clock, each with its part's found animation.
			CompositionSequence[] parts = new CompositionSequence[12];
			for (int i = 0; i < parts.Length; i++)
			{
				parts[i] = AddChild<CompositionSequence>(root, "found_" + i);
			}
			typeof(ClockScreen).GetField("m_animFound", Private).SetValue(root.GetComponent<ClockScreen>(), parts);
		}
		if (root.GetComponent<DiaryScreen>() != null)
		{
			// The page-turn animations each hold the turning sheet "main_list".
			AddChild<CompositionSequence>(root.transform.Find("animationClickLeft").gameObject, "main_list");
			AddChild<CompositionSequence>(root.transform.Find("animationClickRight").gameObject, "main_list");
		}
		if (root.GetComponent<HiddenObjectPanel>() != null)
		{
			AddChild<Sprite>(root, "ho_panel_background");
		}
		if (root.GetComponent<InventoryPanel>() != null)
		{
			AddChild<InventorySlot>(root, "item_slot_ex");
		}
		if (root.GetComponent<IngamePanel>() != null)
		{
			// The diary and clock sit on the panel's left and right, clear of the inventory bar.
			MoveTo(root, "zoneDiary", 60, 140);
			MoveTo(root, "zoneClock", 1860, 140);
			// The timer bar stands at the right edge; its plus button sits above it.
			root.transform.Find("TimerScale").localPosition = new Vector3(1850, 0, 0);
		}
	}

	static void MoveTo(GameObject root, string name, float x, float y)
	{
		Transform t = root.transform.Find(name);
		t.localPosition = new Vector3(x, y, t.localPosition.z);
	}

	static T AddChild<T>(GameObject root, string name) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = root.transform;
		go.transform.localPosition = Vector3.zero;
		return go.AddComponent<T>();
	}
}
