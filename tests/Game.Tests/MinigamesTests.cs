/*
 * Drives each minigame through the harness. StartIn or Zoom start a new profile at a level, and
 * GameHarness.Start receives BuildLevel, which gives each screen root the pieces its scene
 * component expects and wires them into that component's fields by reflection. The tests then
 * click and drag at screen points and check GameState flags, positions and the top of
 * App.screenStack. Cell, Slot, MaskSlot, RingCentre and Stone give the coordinates used both for
 * placing pieces and for playing, so changing one helper moves both sides at once. Reloading a
 * level or screen in the middle of a test checks that progress is kept.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Xunit;

public class MinigamesTests
{

	// The answer OnSkip moves queen i to (SetWinPos): [row, col].
	static readonly int[,] s_queens = { { 1, 1 }, { 7, 6 }, { 5, 2 }, { 6, 0 }, { 0, 4 }, { 2, 3 }, { 3, 5 }, { 4, 7 } };

	[Fact]
	public void ChessQueensPlacedApartWinAndComeBackAndAnAttackedSquareIsRefused()
	{
		StartIn("06_mg_chess");
		ApplyTool("06_chess", "zoneApplyChess");
		Assert.True(MinigamePanel.visible);

		// The second drop is refused because (2,2) shares a diagonal with (1,1). After the reload,
		// queen 0 keeps row 1 and its cell, and queen 1 is back on its start slot with row -1.
		Drag(Slot(0), Cell(1, 1));
		Drag(Slot(1), Cell(2, 2));
		App.LoadLevel("06_mg_chess");
		Host.Wait(1);
		Assert.Equal(1, Queen(0).row);
		Assert.Equal(Cell(1, 1), (Vector2)Queen(0).transform.position);
		Assert.Equal(-1, Queen(1).row);
		Assert.Equal(Slot(1), (Vector2)Queen(1).transform.position);

		// Starts at 1 because queen 0 already stands on its answer square (1,1). Every other queen
		// is still on its slot, so it is dragged from Slot(i).
		for (int i = 1; i < 8; i++)
		{
			Drag(Slot(i), Cell(s_queens[i, 0], s_queens[i, 1]));
		}
		Host.Wait(1.5f);

		Assert.True(GameState.Has("06_mg_chess_complete"));
		// Unlike the platforms game, the chess win pops the minigame and leaves the chess close-up
		// on top.
		Assert.Equal("06_zoom_chess_board", App.screenStack.Top().name);
	}

	[Fact]
	public void ConsoleWinCompletesTheMiniGameOnTopAndComesBack()
	{
		StartIn("06_mg_chess");
		ApplyTool("06_chess", "zoneApplyChess");

		// The "win" console line runs because StartIn starts the harness with
		// GameHarness.CheatsIni.
		GameHarness.ConsoleLine("win");
		Host.Wait(1.5f);

		Assert.True(GameState.Has("06_mg_chess_complete"));
		Assert.Equal("06_zoom_chess_board", App.screenStack.Top().name);
	}

	[Fact]
	public void PanelSkipWaitsTwiceAsLongOnDerangedAndSolvesOnYesAndHelpShowsTheGamesText()
	{
		StartIn("06_mg_chess", GameType.Deranged);
		ApplyTool("06_chess", "zoneApplyChess");

		// After 61 s on Deranged the skip is still refused. The further 60 s wait below brings the
		// total past 120 s.
		Host.Wait(61);
		Assert.True(Host.Click("skipButton"));
		Host.Wait(1);
		Assert.Equal("06_mg_chess", App.screenStack.Top().name);
		Assert.Equal("The skip is not ready yet.", GameHarness.Find<TextMesh>("tipText").text);

		Assert.True(Host.Click("helpButton"));
		Host.Wait(1);
		Assert.Equal("info_window", App.screenStack.Top().name);
		Assert.Equal("Place the eight queens so that no queen attacks another.", GameHarness.Find<TextMesh>("content").text);
		Assert.True(Host.Click("closeButton"));

		Host.Wait(60);
		Skip("no");
		Host.Wait(1);
		Assert.False(GameState.Has("06_mg_chess_complete"));
		// "no" leaves the game unsolved. "yes" moves queen 0 onto its answer cell within 1.1 s,
		// and completion and the return follow by 1.6 s.
		Skip("yes");
		Host.Wait(1.1f);
		Assert.Equal(Cell(1, 1), (Vector2)Queen(0).transform.position);
		Host.Wait(0.5f);
		Assert.True(GameState.Has("06_mg_chess_complete"));
		Assert.Equal("06_zoom_chess_board", App.screenStack.Top().name);
	}

	[Fact]
	public void PlatformsLeversComeBackAfterLeavingAndAllUpWins()
	{
		StartIn("06_mg_platforms");
		// The flag only takes effect once the level is loaded again.
		GameHarness.ConsoleLine("setstate 06_zoom_handle_inserted true");
		App.LoadLevel("06_mg_platforms");
		Host.Wait(1);
		Assert.True(MinigamePanel.visible);

		// Lever 2 lowers platform 2 and raises 0 and 7: not solved.
		Lever(2);
		Assert.False(GameState.Has("06_mg_platforms_complete"));
		// The reload checks that platform 2's lowered state survives leaving the level.
		App.LoadLevel("06_mg_platforms");
		Host.Wait(1);
		Assert.False((bool)GameState.Get("06_platform_is_up_2"));

		Lever(2);
		Lever(0);
		Lever(1);
		Assert.True(GameState.Has("06_mg_platforms_complete"));
		Assert.True(GameState.Has("06_mg_platforms_are_in_right_poses"));
		Assert.True(GameHarness.Find<ActiveZone>("zoneFindChess").visible);
		// The game stays on top after winning and only reveals zoneFindChess.
		Assert.Equal("06_mg_platforms", App.screenStack.Top().name);
	}

	[Fact]
	public void MasksSwappedHomeOpenTheDoorsAndADropOffTheSlotsIsRefused()
	{
		StartIn("09_mg_masks");
		ApplyTool("07_mask", "zoneApplyMasks");

		// Swapping slots 0 and 5 brings mask0 to slot 0 and solves that slot. The next drop lands
		// off every slot, and mask1 is still found at slot 3's place.
		Drag(MaskSlot(0), MaskSlot(5));
		Drag(MaskSlot(1), new Vector2(1700, 700));
		Assert.Equal(MaskSlot(3), (Vector2)GameHarness.Find<Sprite>("mask1").transform.position);
		App.LoadLevel("09_mg_masks");
		Host.Wait(1);
		// After the reload, slot 0's zone stays hidden, so the solved state was kept.
		Assert.False(GameHarness.Find<ActiveZone>("maskZone0").visible);
		// A solved slot takes no drop.
		Drag(MaskSlot(1), MaskSlot(0));
		Assert.Equal(MaskSlot(0), (Vector2)GameHarness.Find<Sprite>("mask0").transform.position);

		// These two swaps place the remaining masks and open the portal.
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
		// Worked example: ring 3 stands at 270. Dragging from straight up to straight left adds
		// 90, which reaches 360 and snaps to 0. Rings 0 and 2 already stand at 0, so the game is
		// won.
		Turn(3, new Vector2(0, 100), new Vector2(-100, 0));
		Host.Wait(1);
		Assert.True(GameState.Has("14_mg_rings_complite"));
		Assert.True(GameHarness.Find<ActiveZone>("zoneFindDiary").visible);
	}

	[Fact]
	public void LockOpensOnTheCodeOnly()
	{
		Zoom("11_mill_street", "11_zoom_lock");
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
	public void WallStonesSwappedToTheirPlacesWinAndTheMixComesBack()
	{
		Zoom("22_cave", "22_zoom_wall");
		// The diary page (its postcard closed on the fade), then the clock part, then the stones.
		Assert.True(Host.Click("zoneFindDiary"));
		Host.Wait(1);
		Assert.True(Host.Click("fade"));
		Host.Wait(3);
		Assert.True(Host.Click("zoneFindChip"));
		Host.Wait(3);
		ApplyTool("22_stones", "zoneApplyStones");

		// A drop on no stone is refused and stone0 stays put. The drop on stone 3 then swaps the
		// two stones.
		Drag(Stone(0), new Vector2(960, 700));
		Assert.Equal(Stone(0), (Vector2)GameObject.Find("stone0").transform.position);
		Drag(Stone(0), Stone(3));
		Host.Wait(1);
		Assert.True(Host.Click("close_button"));
		Host.Wait(1);
		// Closing and reopening the close-up checks that the swap is kept.
		App.LoadScreen("22_zoom_wall");
		Host.Wait(1);
		Assert.Equal(Stone(3), (Vector2)GameObject.Find("stone0").transform.position);

		// Slot s wants stone 3 0 7 2 5 6 8 1 4 [s]: after 0-3 these swaps place the rest.
		int[] swaps = { 1, 3, 2, 7, 3, 7, 4, 5, 5, 6, 6, 8 };
		// Each pair is two slot places, not two stone numbers. For example, 3-7 swaps stone 1
		// (brought to slot 3 by 1-3) with stone 2 (brought to slot 7 by 2-7), which puts both
		// where they belong.
		for (int i = 0; i < swaps.Length; i += 2)
		{
			Drag(Stone(swaps[i]), Stone(swaps[i + 1]));
			Host.Wait(0.6f);
		}
		Assert.True(GameState.Has("22_zoom_wall_puzzle_complete"));
		Host.Wait(2);
		Assert.Equal("22_cave", App.screenStack.Top().name);
	}

	[Fact]
	public void CodePanelOpensOnTheCodeOnly()
	{
		Zoom("111_snowmobile", "111_zoom_panel");
		// These are click counts per wheel. After them the panel is still shut, and one more click
		// on the last wheel opens it.
		int[] code = { 2, 9, 2, 0, 1, 0 };
		for (int i = 0; i < 6; i++)
		{
			Dial(i, code[i]);
		}
		Assert.False(GameState.Has("111_panel_open"));
		Dial(5, 1);
		Assert.True(GameState.Has("111_panel_open"));
		Host.Wait(2);
		Assert.Equal("111_snowmobile", App.screenStack.Top().name);
		Assert.True(GameHarness.Find<GameContainer>("openHatch").visible);
	}

	[Fact]
	public void PictureSafeOpensOn278OnceTheDigitsAreKnown()
	{
		Zoom("33_hotel_room", "33_zoom_picture");
		ApplyTool("33_picture_part", "zoneApplyParts");
		// Using the picture part makes digit 8 known.
		Assert.True(GameState.Has("33_number_8"));
		Assert.True(Host.Click("zoneClick"));
		Host.Wait(1);
		ApplyTool("34_safe_part", "zoneApplyCircl");
		Dial(0, 2);
		// The block's box spans x 500 to 1100 around y 500, which covers all three handle places,
		// and the click leaves digit 0 on frame 0.
		Assert.Equal(0, GameHarness.Find<Sprite>("number0").frame);

		// With the other two digits known the block is gone on the next visit.
		GameHarness.ConsoleLine("setstate 33_number_2 true");
		GameHarness.ConsoleLine("setstate 33_number_7 true");
		Assert.True(Host.Click("close_button"));
		Host.Wait(1);
		App.LoadScreen("33_zoom_picture");
		Host.Wait(1);
		// Clicks of 2, 7 and then 7+1 on the three handles spell 278.
		Dial(0, 2);
		Dial(1, 7);
		Dial(2, 7);
		Assert.False(GameState.Has("33_open_safe"));
		Dial(2, 1);
		Assert.True(GameState.Has("33_open_safe"));
		Assert.True(GameHarness.Find<ActiveZone>("zoneFindHandle").visible);
	}

	[Fact]
	public void SpiderMirrorsTurnedToTheBeamWinAndKeepTheirFrames()
	{
		StartIn("106_spiders");
		// The mirror flags and tools take effect on the reload below.
		GameHarness.ConsoleLine("setstate 106_apply_mirror_1 true");
		GameHarness.ConsoleLine("setstate 106_apply_mirror_2 true");
		GameHarness.ConsoleLine("setstate 106_apply_mirror_3 true");
		GameHarness.ConsoleLine("addtool 106_fridge_handle 106_stone");
		App.LoadLevel("106_spiders");
		Host.Wait(1);
		Assert.True(MinigamePanel.visible);

		Mirror(0, 2);
		App.LoadLevel("106_spiders");
		Host.Wait(1);
		// Click zone 0 drives the pictures named mirror1_*. Two clicks show frame 2, and that
		// frame is kept across the reload.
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

	/// <summary>
	/// Two columns at x 1400 and 1510, with rows 110 apart. For example, Slot(5) = (1510, 370).
	/// </summary>
	static Vector2 Slot(int i)
	{
		return new Vector2(1400 + (i % 2) * 110, 150 + (i / 2) * 110);
	}

	static Vector2 MaskSlot(int i)
	{
		// The masks' click zones are built at these same places.
		return new Vector2(400 + i * 200, 500);
	}

	static Vector2 RingCentre(int i)
	{
		// Matches the ring sprites built 350 apart at y 500.
		return new Vector2(300 + i * 350, 500);
	}

	static Vector2 Stone(int i)
	{
		// The nine stones stand in one row at y 300, 190 apart.
		return new Vector2(150 + i * 190, 300);
	}

	static Transform Ring(int i)
	{
		return GameObject.Find("ring" + i).transform;
	}

	static item_06_mg_chess Queen(int i)
	{
		return GameHarness.Find<item_06_mg_chess>("queen" + i);
	}

	/// <summary>
	/// Is called for each screen root the harness builds and looks for every scene component it
	/// knows on that root. For the one it finds, it adds the child pieces that scene reads and
	/// stores them into its fields by name. A root without any of these components gets nothing.
	/// </summary>
	static void BuildLevel(GameObject root)
	{
		// ApplyTool clicks "slot0", which lies at (700, 50), and so it relies on this layout.
		if (root.GetComponent<InventoryPanel>() != null)
		{
			// The bar: slots each under a parent of their own, and the spare slot off the bar.
			InventorySlot[] slots = new InventorySlot[4];
			for (int i = 0; i < slots.Length; i++)
			{
				GameObject parent = new GameObject("slot_parent" + i);
				parent.transform.parent = root.transform;
				// Each slot sits under its own parent.
				slots[i] = Piece<InventorySlot>(parent, "slot" + i, 700 + i * 130, 50, 0);
			}
			// y -200 puts the spare slot off the bar.
			Piece<InventorySlot>(root, "item_slot_ex", 600, -200, 0);
			SetField(root.GetComponent<InventoryPanel>(), "m_slotsEx", slots);
		}
		Scene_06_mg_platforms platforms = root.GetComponent<Scene_06_mg_platforms>();
		if (platforms != null)
		{
			CompositionSequence[] handles = Pieces<CompositionSequence>(root, "handle", 4, 400, 200, 200, 0);
			foreach (CompositionSequence handle in handles)
			{
				// The handle runs for 0.5 s, so Lever's 1.5 s wait outlasts it.
				handle.duration = 0.5f;
			}
			SetField(platforms, "m_handleZones", Pieces<ActiveZone>(root, "lever", 4, 400, 200, 300, -10));
			SetField(platforms, "m_handles", handles);
			SetField(platforms, "m_platformsTextures", Pieces<CompositionSequence>(root, "platform", 8, 300, 150, 500, 0));
		}
		Scene_09_mg_masks masks = root.GetComponent<Scene_09_mg_masks>();
		if (masks != null)
		{
			// The masks are pictures: the zones under them take the mouse.
			SetField(masks, "m_masks", new List<Sprite>(Pictures<Sprite>(root.transform, "mask", 6)));
			SetField(masks, "m_maskZones", new List<ActiveZone>(Pieces<ActiveZone>(root, "maskZone", 6, 400, 200, 500, -10)));
			SetField(masks, "m_maskLights", Pieces<CompositionSequence>(root, "maskLight", 6, 400, 200, 300, 0));
			SetField(masks, "m_doorMasks", Pieces<CompositionElement>(root, "doorMask", 6, 400, 200, 200, 0));
			Find(root, "zoneApplyMasks").position = new Vector3(900, 700, -60);
		}
		Scene_14_mg_rings rings = root.GetComponent<Scene_14_mg_rings>();
		if (rings != null)
		{
			// Drawn rings: 0 and 2 stand right; 1 and 3 come with the tool, turned away.
			Sprite[] layers = Pieces<Sprite>(root, "ring", 4, 300, 350, 500, -50);
			float[] angles = { 0, 90, 0, 270 };
			for (int i = 0; i < 4; i++)
			{
				// The 300-wide box keeps drags started 100 to 141 units from the centre on the
				// ring. A plain piece's 90-wide box would miss them.
				layers[i].GetComponent<BoxCollider>().size = new Vector3(300, 300, 1);
				layers[i].gameObject.AddComponent<MeshRenderer>();
				layers[i].transform.eulerAngles = new Vector3(0, 0, angles[i]);
			}
			SetField(rings, "m_layerRings", new List<Sprite>(layers));
			Find(root, "zoneApplyRings").position = new Vector3(960, 800, -60);
		}
		Scene_11_zoom_lock lockZoom = root.GetComponent<Scene_11_zoom_lock>();
		if (lockZoom != null)
		{
			// Four dials, each with its digits 0 to 9 as pictures.
			ActiveZone[] dials = Pieces<ActiveZone>(root, "dial", 4, 600, 200, 500, -10);
			foreach (ActiveZone dial in dials)
			{
				// The empty name gives each dial children named 0 to 9.
				Pictures<Sprite>(dial.transform, "", 10);
			}
			SetField(lockZoom, "m_rollZones", new List<ActiveZone>(dials));
			Find(root, "zoneApplyRoll").position = new Vector3(900, 700, -60);
		}
		Scene_22_zoom_wall wall = root.GetComponent<Scene_22_zoom_wall>();
		if (wall != null)
		{
			// Nine stones; the slots the scene makes over them lie in a container in front.
			List<GameObject> stones = new List<GameObject>();
			for (int i = 0; i < 9; i++)
			{
				GameObject stone = new GameObject("stone" + i);
				stone.transform.parent = root.transform;
				// The stones get z -1100 so that containerZone, at z -1000, lies in front of them.
				stone.transform.position = new Vector3(Stone(i).x, Stone(i).y, -1100);
				stones.Add(stone);
			}
			SetField(wall, "m_stones", stones);
			Find(root, "containerZone").position = new Vector3(0, 0, -1000);
		}
		Scene_111_zoom_panel codePanel = root.GetComponent<Scene_111_zoom_panel>();
		if (codePanel != null)
		{
			SetField(codePanel, "m_zonesNumbers", Pieces<ActiveZone>(root, "digitZone", 6, 600, 200, 500, -10));
			SetField(codePanel, "m_layerNumbers", Wheels(root, "digit", 6));
		}
		Scene_33_zoom_picture picture = root.GetComponent<Scene_33_zoom_picture>();
		if (picture != null)
		{
			// Three safe handles, each turning its digit; the block lies over them.
			SetField(picture, "m_layerHandles", new List<Sprite>(Pieces<Sprite>(root, "handle", 3, 600, 200, 500, -10)));
			SetField(picture, "m_layerNumbers", new List<Sprite>(Wheels(root, "number", 3)));
			SetField(picture, "m_layerPictureParts", new List<Sprite>(Pictures<Sprite>(root.transform, "part", 3)));
			Transform block = Find(root, "zoneBlok");
			// This box covers the three handle places at x 600, 800 and 1000.
			block.position = new Vector3(800, 500, -20);
			block.GetComponent<BoxCollider>().size = new Vector3(600, 150, 1);
		}
		scene_106_spiders spiders = root.GetComponent<scene_106_spiders>();
		if (spiders != null)
		{
			// Four mirror zones, each mirror drawn in three frames, and the four beams.
			for (int i = 1; i <= 4; i++)
			{
				// Mirror zones are counted from 0, while the picture sets are counted from 1.
				SetField(spiders, "m_mirrors_" + i, Pictures<Sprite>(root.transform, "mirror" + i + "_", 3));
			}
			SetField(spiders, "m_zoneClickMirrors", Pieces<ActiveZone>(root, "mirrorZone", 4, 400, 250, 400, -20));
			SetField(spiders, "m_animationBeams", Pieces<CompositionSequence>(root, "beam", 4, 400, 250, 250, 0));
		}
		scene_06_mg_chess chess = root.GetComponent<scene_06_mg_chess>();
		if (chess != null)
		{
			for (int r = 0; r < 8; r++)
			{
				// Row r's cells line up with Cell(r, c) for c = 0..7.
				ActiveZone[] row = Pieces<ActiveZone>(root, "cell" + r, 8, 500, 100, Cell(r, 0).y, -40);
				foreach (ActiveZone cell in row)
				{
					cell.gameObject.AddComponent<cell>();
				}
				SetField(chess, "m_cells_" + r, row);
			}
			ActiveZone[] start = new ActiveZone[8];
			Sprite[] queens = new Sprite[8];
			for (int i = 0; i < 8; i++)
			{
				start[i] = Piece<ActiveZone>(root, "start" + i, Slot(i).x, Slot(i).y, -40);
				start[i].gameObject.AddComponent<cell>();
				// Each queen starts on its own start zone, and its z of -100 puts it in front of
				// that zone's z of -40.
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

	/// <summary>
	/// Every piece gets a 90 by 90 box collider centred on (x, y), so a click or drop at that point
	/// reaches it.
	/// </summary>
	static T Piece<T>(GameObject root, string name, float x, float y, float z) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = root.transform;
		go.transform.position = new Vector3(x, y, z);
		go.AddComponent<BoxCollider>().size = new Vector3(90, 90, 1);
		return go.AddComponent<T>();
	}

	// A row of pieces named name0, name1, ... from x, dx apart.
	static T[] Pieces<T>(GameObject root, string name, int count, float x, float dx, float y, float z) where T : Component
	{
		T[] pieces = new T[count];
		for (int i = 0; i < count; i++)
		{
			pieces[i] = Piece<T>(root, name + i, x + i * dx, y, z);
		}
		return pieces;
	}

	// Pictures the mouse does not take.
	static T[] Pictures<T>(Transform parent, string name, int count) where T : Component
	{
		T[] pictures = new T[count];
		for (int i = 0; i < count; i++)
		{
			GameObject go = new GameObject(name + i);
			go.transform.parent = parent;
			pictures[i] = go.AddComponent<T>();
		}
		return pictures;
	}

	// Digit pictures drawn in ten frames, 0 to 9.
	static Sprite[] Wheels(GameObject root, string name, int count)
	{
		Sprite[] wheels = Pictures<Sprite>(root.transform, name, count);
		foreach (Sprite wheel in wheels)
		{
			wheel.framesCount = 10;
		}
		return wheels;
	}

	static void SetField(object owner, string field, object value)
	{
		// Public and non-public instance fields both match. A field name that does not exist makes
		// GetField return null and the SetValue call throw.
		owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(owner, value);
	}

	// ---- playing ----

	// The level played by a new profile in the mode ModeSelect would have written.
	static void StartIn(string level, int gameType = GameType.Medium)
	{
		GameHarness.Start(BuildLevel, GameHarness.CheatsIni);
		GameHarness.ToMainMenu("Bob");
		// The mode is written on the profile before StartPlaying.
		Profiles.current.options.gameType = gameType;
		App.StartPlaying(level);
		Host.Wait(1);
	}

	// A close-up opened over its location.
	static void Zoom(string location, string zoom)
	{
		StartIn(location);
		App.LoadScreen(zoom);
		Host.Wait(1);
	}

	// The tool as the console gives it, taken from its inventory slot and used on the zone.
	static void ApplyTool(string tool, string zone)
	{
		// The bar is empty at this point, so the new tool lands in slot0.
		GameHarness.ConsoleLine("addtool " + tool);
		Host.Wait(1);
		Assert.True(Host.Click("slot0"));
		Assert.True(Host.Click(zone));
		Host.Wait(1);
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

	// Clicks on the dial (or handle, or digit) at the dial's place; a safe handle turns for 0.1 s.
	static void Dial(int dial, int clicks)
	{
		for (int i = 0; i < clicks; i++)
		{
			Host.Click(600 + dial * 200, 500);
			Host.Wait(0.2f);
		}
	}

	// A drag on a ring from one point to another, both taken from its centre.
	static void Turn(int ring, Vector2 from, Vector2 to)
	{
		Drag(RingCentre(ring) + from, RingCentre(ring) + to);
	}

	/// <summary>
	/// Press, a midpoint move, the target move and release each get their own frame. The midpoint
	/// gives drag-following code, such as the rings, an in-between position.
	/// </summary>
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
		// The extra frame lets the drop be handled before the test's next check.
		Host.Step(Host.FrameStep);
	}

	// The skip, once ready, answered.
	static void Skip(string answer)
	{
		Assert.True(Host.Click("skipButton"));
		Host.Wait(1);
		Assert.Equal("yesno_dialog", App.screenStack.Top().name);
		Assert.True(Host.Click(answer));
	}
}
