using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

public class MinigamesTests
{
	const string Cheats = "language = EN\nCommandLineInit = 1953658213\n";

	// The answer OnSkip moves queen i to (SetWinPos): [row, col].
	static readonly int[,] s_queens = { { 1, 1 }, { 7, 6 }, { 5, 2 }, { 6, 0 }, { 0, 4 }, { 2, 3 }, { 3, 5 }, { 4, 7 } };

	[Fact]
	public void ChessQueensPlacedApartWinAndAnAttackedSquareIsRefused()
	{
		StartIn("06_mg_chess");
		ApplyTool("06_chess", "zoneApplyChess");
		Assert.True(MinigamePanel.visible);

		Drag(Slot(0), Cell(1, 1));
		Drag(Slot(1), Cell(2, 2));
		Assert.Equal(-1, Queen(1).row);
		Assert.Equal(Slot(1), (Vector2)Queen(1).transform.position);

		for (int i = 1; i < 8; i++)
		{
			Drag(Slot(i), Cell(s_queens[i, 0], s_queens[i, 1]));
		}
		Host.Wait(1.5f);

		Assert.True(GameState.Has("06_mg_chess_complete"));
		Assert.Equal("06_zoom_chess_board", App.screenStack.Top().name);
	}

	[Fact]
	public void ChessProgressComesBackAndSkipSolvesIt()
	{
		StartIn("06_mg_chess");
		ApplyTool("06_chess", "zoneApplyChess");
		Drag(Slot(3), Cell(6, 0));
		App.LoadLevel("06_mg_chess");
		Host.Wait(1);

		Assert.Equal(6, Queen(3).row);
		Assert.Equal(Cell(6, 0), (Vector2)Queen(3).transform.position);
		Assert.Equal(-1, Queen(0).row);

		Skip();
		Host.Wait(1.1f);
		Assert.Equal(Cell(1, 1), (Vector2)Queen(0).transform.position);
		Host.Wait(0.5f);
		Assert.True(GameState.Has("06_mg_chess_complete"));
		Assert.Equal("06_zoom_chess_board", App.screenStack.Top().name);
	}

	[Fact]
	public void PanelSkipWaitsTwiceAsLongOnDerangedAndHelpShowsTheGamesText()
	{
		StartIn("06_mg_chess", GameType.Deranged);
		ApplyTool("06_chess", "zoneApplyChess");

		Host.Wait(61);
		Assert.True(Host.Click("skipButton"));
		Host.Wait(1);
		Assert.Equal("06_mg_chess", App.screenStack.Top().name);
		Assert.Equal("The skip is not ready yet.", GameHarness.Find<TextMesh>("tipText").text);

		Host.Wait(60);
		Assert.True(Host.Click("skipButton"));
		Host.Wait(1);
		Assert.Equal("yesno_dialog", App.screenStack.Top().name);
		Assert.True(Host.Click("no"));
		Host.Wait(1);
		Assert.False(GameState.Has("06_mg_chess_complete"));

		Assert.True(Host.Click("helpButton"));
		Host.Wait(1);
		Assert.Equal("info_window", App.screenStack.Top().name);
		Assert.Equal("Place the eight queens so that no queen attacks another.", GameHarness.Find<TextMesh>("content").text);
	}

	[Fact]
	public void PlatformsLeversComeBackAfterLeavingAndAllUpWins()
	{
		StartIn("06_mg_platforms");
		ConsoleLine("setstate 06_zoom_handle_inserted true");
		App.LoadLevel("06_mg_platforms");
		Host.Wait(1);
		Assert.True(MinigamePanel.visible);

		// Lever 2 lowers platform 2 and raises 0 and 7: not solved.
		Lever(2);
		Assert.False(GameState.Has("06_mg_platforms_complete"));
		App.LoadLevel("06_mg_platforms");
		Host.Wait(1);
		Assert.False((bool)GameState.Get("06_platform_is_up_2"));

		Lever(2);
		Lever(0);
		Lever(1);
		Assert.True(GameState.Has("06_mg_platforms_complete"));
		Assert.True(GameState.Has("06_mg_platforms_are_in_right_poses"));
		Assert.True(GameHarness.Find<ActiveZone>("zoneFindChess").visible);
		Assert.Equal("06_mg_platforms", App.screenStack.Top().name);
	}

	[Fact]
	public void MasksSwappedHomeOpenTheDoorsAndADropOffTheSlotsIsRefused()
	{
		StartIn("09_mg_masks");
		ApplyTool("07_mask", "zoneApplyMasks");

		Drag(MaskSlot(0), MaskSlot(5));
		Drag(MaskSlot(1), new Vector2(1700, 700));
		Assert.Equal(MaskSlot(3), (Vector2)GameHarness.Find<Sprite>("mask1").transform.position);
		App.LoadLevel("09_mg_masks");
		Host.Wait(1);
		Assert.False(GameHarness.Find<ActiveZone>("maskZone0").visible);

		Drag(MaskSlot(1), MaskSlot(3));
		Drag(MaskSlot(2), MaskSlot(4));
		Host.Wait(1);
		Assert.True(GameState.Has("09_mg_masks_complete"));
		Assert.True(GameHarness.Find<ActiveZone>("portalSwamp").visible);
	}

	[Fact]
	public void RingsTurnedToZeroSnapAndWinAndAHalfTurnComesBack()
	{
		StartIn("14_mg_rings");
		ApplyTool("08_ring", "zoneApplyRings");
		Host.Wait(1);

		// Ring 1 stands at 90: from straight up to up-left adds 45 (not snapped, kept on leaving); from
		// the left round to up-right adds 228, which ends 3 past a full turn and snaps to 0.
		Turn(1, new Vector2(0, 100), new Vector2(-100, 100));
		Assert.Equal(135f, Ring(1).eulerAngles.z, 1);
		App.LoadLevel("14_mg_rings");
		Host.Wait(1);
		Assert.Equal(135f, Ring(1).eulerAngles.z, 1);

		Turn(1, new Vector2(-100, 0), new Vector2(100, 110));
		Assert.Equal(0f, Ring(1).eulerAngles.z);
		Turn(3, new Vector2(0, 100), new Vector2(-100, 0));
		Host.Wait(1);
		Assert.True(GameState.Has("14_mg_rings_complite"));
		Assert.True(GameHarness.Find<ActiveZone>("zoneFindDiary").visible);
	}

	[Fact]
	public void LockOpensOnTheCodeOnly()
	{
		StartIn("11_mill_street");
		App.LoadScreen("11_zoom_lock");
		Host.Wait(1);
		ApplyTool("10_hatch_ring", "zoneApplyRoll");
		Assert.True(MinigamePanel.visible);

		Dial(0, 2);
		Dial(1, 4);
		Dial(2, 7);
		Assert.False(GameState.Has("11_zoom_lock_opened"));
		Dial(2, 1);
		Assert.True(GameState.Has("11_zoom_lock_opened"));
		Assert.True(GameHarness.Find<Sprite>("openedLock").visible);
	}

	[Fact]
	public void SpiderMirrorsTurnedToTheBeamWinAndKeepTheirFrames()
	{
		StartIn("106_spiders");
		ConsoleLine("setstate 106_apply_mirror_1 true");
		ConsoleLine("setstate 106_apply_mirror_2 true");
		ConsoleLine("setstate 106_apply_mirror_3 true");
		ConsoleLine("addtool 106_fridge_handle 106_stone");
		App.LoadLevel("106_spiders");
		Host.Wait(1);
		Assert.True(MinigamePanel.visible);

		Mirror(0, 2);
		App.LoadLevel("106_spiders");
		Host.Wait(1);
		Assert.True(GameHarness.Find<Sprite>("mirror1_2").visible);
		Assert.False(GameHarness.Find<Sprite>("mirror1_0").visible);

		// Mirror 3 came preset to frame 2 with the first mirror: one click brings it to 0.
		Mirror(2, 1);
		Mirror(1, 2);
		Assert.False(GameState.Has("106_spiders_complete"));
		Mirror(3, 2);
		Assert.True(GameState.Has("106_spiders_complete"));
		Assert.True(GameState.Has("106_scena_main_win"));
		Assert.False(MinigamePanel.visible);
	}

	// ---- the scene's pieces as the scene would hold them ----

	static Vector2 Cell(int row, int col)
	{
		return new Vector2(500 + col * 100, 150 + row * 100);
	}

	static Vector2 Slot(int i)
	{
		return new Vector2(1400 + (i % 2) * 110, 150 + (i / 2) * 110);
	}

	static Vector2 MaskSlot(int i)
	{
		return new Vector2(400 + i * 200, 500);
	}

	static Vector2 RingCentre(int i)
	{
		return new Vector2(300 + i * 350, 500);
	}

	static Transform Ring(int i)
	{
		return GameObject.Find("ring" + i).transform;
	}

	static void Lever(int i)
	{
		Assert.True(Host.Click("lever" + i));
		Host.Wait(1.5f);
	}

	static void Mirror(int i, int clicks)
	{
		for (int n = 0; n < clicks; n++)
		{
			Assert.True(Host.Click("mirrorZone" + i));
		}
	}

	static void Dial(int dial, int clicks)
	{
		for (int i = 0; i < clicks; i++)
		{
			Host.Click(600 + dial * 200, 500);
		}
	}

	// A drag on a ring from one point to another, both taken from its centre.
	static void Turn(int ring, Vector2 from, Vector2 to)
	{
		Drag(RingCentre(ring) + from, RingCentre(ring) + to);
	}

	// A console line (an error logged before may have opened the console already).
	static void ConsoleLine(string line)
	{
		if (!Console.visible)
		{
			Host.PressKey(KeyCode.BackQuote);
		}
		Host.TypeText(line);
		Host.PressKey(KeyCode.BackQuote);
	}

	static item_06_mg_chess Queen(int i)
	{
		return GameHarness.Find<item_06_mg_chess>("queen" + i);
	}

	static void BuildLevel(GameObject root)
	{
		if (root.GetComponent<InventoryPanel>() != null)
		{
			// The bar: slots each under a parent of their own, and the spare slot off the bar.
			InventorySlot[] slots = new InventorySlot[4];
			for (int i = 0; i < slots.Length; i++)
			{
				GameObject parent = new GameObject("slot_parent" + i);
				parent.transform.parent = root.transform;
				slots[i] = Piece<InventorySlot>(parent, "slot" + i, 700 + i * 130, 50, 0);
			}
			Piece<InventorySlot>(root, "item_slot_ex", 600, -200, 0);
			SetField(root.GetComponent<InventoryPanel>(), "m_slotsEx", slots);
		}
		Scene_06_mg_platforms platforms = root.GetComponent<Scene_06_mg_platforms>();
		if (platforms != null)
		{
			ActiveZone[] levers = new ActiveZone[4];
			CompositionSequence[] handles = new CompositionSequence[4];
			CompositionSequence[] stones = new CompositionSequence[8];
			for (int i = 0; i < 4; i++)
			{
				levers[i] = Piece<ActiveZone>(root, "lever" + i, 400 + i * 200, 300, -10);
				handles[i] = Piece<CompositionSequence>(root, "handle" + i, 400 + i * 200, 200, 0);
				handles[i].duration = 0.5f;
			}
			for (int i = 0; i < 8; i++)
			{
				stones[i] = Piece<CompositionSequence>(root, "platform" + i, 300 + i * 150, 500, 0);
			}
			SetField(platforms, "m_handleZones", levers);
			SetField(platforms, "m_handles", handles);
			SetField(platforms, "m_platformsTextures", stones);
		}
		Scene_09_mg_masks masks = root.GetComponent<Scene_09_mg_masks>();
		if (masks != null)
		{
			List<Sprite> faces = new List<Sprite>();
			List<ActiveZone> zones = new List<ActiveZone>();
			CompositionSequence[] lights = new CompositionSequence[6];
			CompositionElement[] doors = new CompositionElement[6];
			for (int i = 0; i < 6; i++)
			{
				zones.Add(Piece<ActiveZone>(root, "maskZone" + i, MaskSlot(i).x, MaskSlot(i).y, -10));
				// The masks are pictures: the zones under them take the mouse.
				GameObject face = new GameObject("mask" + i);
				face.transform.parent = root.transform;
				faces.Add(face.AddComponent<Sprite>());
				lights[i] = Piece<CompositionSequence>(root, "maskLight" + i, MaskSlot(i).x, 300, 0);
				doors[i] = Piece<CompositionElement>(root, "doorMask" + i, MaskSlot(i).x, 200, 0);
			}
			SetField(masks, "m_masks", faces);
			SetField(masks, "m_maskZones", zones);
			SetField(masks, "m_maskLights", lights);
			SetField(masks, "m_doorMasks", doors);
			Find(root, "zoneApplyMasks").position = new Vector3(900, 700, -60);
		}
		Scene_14_mg_rings rings = root.GetComponent<Scene_14_mg_rings>();
		if (rings != null)
		{
			// Drawn rings: 0 and 2 stand right; 1 and 3 come with the tool, turned away.
			List<Sprite> layers = new List<Sprite>();
			float[] angles = { 0, 90, 0, 270 };
			for (int i = 0; i < 4; i++)
			{
				layers.Add(Piece<Sprite>(root, "ring" + i, RingCentre(i).x, RingCentre(i).y, -50));
				layers[i].GetComponent<BoxCollider>().size = new Vector3(300, 300, 1);
				layers[i].gameObject.AddComponent<MeshRenderer>();
				layers[i].transform.eulerAngles = new Vector3(0, 0, angles[i]);
			}
			SetField(rings, "m_layerRings", layers);
			Find(root, "zoneApplyRings").position = new Vector3(960, 800, -60);
		}
		Scene_11_zoom_lock lockZoom = root.GetComponent<Scene_11_zoom_lock>();
		if (lockZoom != null)
		{
			// Four dials, each with its digits 0 to 9 as pictures.
			List<ActiveZone> dials = new List<ActiveZone>();
			for (int d = 0; d < 4; d++)
			{
				dials.Add(Piece<ActiveZone>(root, "dial" + d, 600 + d * 200, 500, -10));
				for (int n = 0; n < 10; n++)
				{
					GameObject digit = new GameObject(n.ToString());
					digit.transform.parent = dials[d].transform;
					digit.AddComponent<Sprite>();
				}
			}
			SetField(lockZoom, "m_rollZones", dials);
			Find(root, "zoneApplyRoll").position = new Vector3(900, 700, -60);
		}
		scene_106_spiders spiders = root.GetComponent<scene_106_spiders>();
		if (spiders != null)
		{
			// Four mirror zones, each mirror drawn in three frames, and the four beams.
			ActiveZone[] zones = new ActiveZone[4];
			CompositionSequence[] beams = new CompositionSequence[4];
			for (int i = 0; i < 4; i++)
			{
				zones[i] = Piece<ActiveZone>(root, "mirrorZone" + i, 400 + i * 250, 400, -20);
				beams[i] = Piece<CompositionSequence>(root, "beam" + i, 400 + i * 250, 250, 0);
				Sprite[] frames = new Sprite[3];
				for (int f = 0; f < 3; f++)
				{
					GameObject frame = new GameObject("mirror" + (i + 1) + "_" + f);
					frame.transform.parent = root.transform;
					frames[f] = frame.AddComponent<Sprite>();
				}
				SetField(spiders, "m_mirrors_" + (i + 1), frames);
			}
			SetField(spiders, "m_zoneClickMirrors", zones);
			SetField(spiders, "m_animationBeams", beams);
		}
		scene_06_mg_chess chess = root.GetComponent<scene_06_mg_chess>();
		if (chess != null)
		{
			for (int r = 0; r < 8; r++)
			{
				ActiveZone[] row = new ActiveZone[8];
				for (int c = 0; c < 8; c++)
				{
					Vector2 p = Cell(r, c);
					row[c] = Piece<ActiveZone>(root, "cell" + r + c, p.x, p.y, -40);
					row[c].gameObject.AddComponent<cell>();
				}
				SetField(chess, "m_cells_" + r, row);
			}
			ActiveZone[] start = new ActiveZone[8];
			Sprite[] queens = new Sprite[8];
			for (int i = 0; i < 8; i++)
			{
				start[i] = Piece<ActiveZone>(root, "start" + i, Slot(i).x, Slot(i).y, -40);
				start[i].gameObject.AddComponent<cell>();
				queens[i] = Piece<Sprite>(root, "queen" + i, Slot(i).x, Slot(i).y, -100);
				// A queen off the board is row -1 (IsWin, OnLeave).
				item_06_mg_chess queen = queens[i].gameObject.AddComponent<item_06_mg_chess>();
				queen.row = -1;
				queen.col = -1;
			}
			SetField(chess, "m_initCells", start);
			Find(root, "zoneApplyChess").position = new Vector3(850, 500, -60);
			SetField(chess, "m_chess", queens);
		}
	}

	static Transform Find(GameObject root, string name)
	{
		return root.transform.Find(name);
	}

	static T Piece<T>(GameObject root, string name, float x, float y, float z) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = root.transform;
		go.transform.position = new Vector3(x, y, z);
		go.AddComponent<BoxCollider>().size = new Vector3(90, 90, 1);
		return go.AddComponent<T>();
	}

	static void SetField(object owner, string field, object value)
	{
		owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(owner, value);
	}

	// ---- playing ----

	// The level played by a new profile in the mode ModeSelect would have written.
	static void StartIn(string level, int gameType = GameType.Medium)
	{
		GameHarness.Start(BuildLevel, Cheats);
		GameHarness.ToMainMenu("Bob");
		Profiles.current.options.gameType = gameType;
		App.StartPlaying(level);
		Host.Wait(1);
	}

	// The tool as the console gives it, taken from its inventory slot and used on the zone.
	static void ApplyTool(string tool, string zone)
	{
		ConsoleLine("addtool " + tool);
		Host.Wait(1);
		Assert.True(Host.Click("slot0"));
		Assert.True(Host.Click(zone));
		Host.Wait(1);
	}

	static void Drag(Vector2 from, Vector2 to)
	{
		Host.MouseMove(from.x, from.y);
		Host.Step(Host.FrameStep);
		Host.MouseButton(0, true);
		Host.Step(Host.FrameStep);
		Host.MouseMove((from.x + to.x) / 2, (from.y + to.y) / 2);
		Host.Step(Host.FrameStep);
		Host.MouseMove(to.x, to.y);
		Host.Step(Host.FrameStep);
		Host.MouseButton(0, false);
		Host.Step(Host.FrameStep);
		Host.Step(Host.FrameStep);
	}

	// The skip once its cooldown ran out, answered yes.
	static void Skip()
	{
		Host.Wait(61);
		Assert.True(Host.Click("skipButton"));
		Host.Wait(1);
		Assert.True(Host.Click("yes"));
	}
}
