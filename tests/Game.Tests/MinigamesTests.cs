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
		string folder = StartIn("06_mg_chess");
		ApplyTool("06_chess", "zoneApplyChess");
		Drag(Slot(3), Cell(6, 0));
		App.LoadLevel("06_mg_chess");
		Host.Wait(1);

		Assert.Equal(6, Queen(3).row);
		Assert.Equal(Cell(6, 0), (Vector2)Queen(3).transform.position);
		Assert.Equal(-1, Queen(0).row);

		Skip();
		Assert.Equal(Cell(1, 1), (Vector2)Queen(0).transform.position);
		Assert.True(GameState.Has("06_mg_chess_complete"));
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
				queens[i].gameObject.AddComponent<item_06_mg_chess>();
			}
			SetField(chess, "m_initCells", start);
			SetField(chess, "m_chess", queens);
		}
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

	static string StartIn(string level, [CallerFilePath] string file = "")
	{
		Host.SetResourcesFolder(Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", "..", "Resources")));
		string folder = GameHarness.Start(BuildLevel, Cheats);
		GameHarness.ToMainMenu("Bob");
		App.StartPlaying(level);
		Host.Wait(1);
		return folder;
	}

	// The tool as the console gives it, taken from its inventory slot and used on the zone.
	static void ApplyTool(string tool, string zone)
	{
		Host.PressKey(KeyCode.BackQuote);
		Host.TypeText("addtool " + tool);
		Host.PressKey(KeyCode.BackQuote);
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
		Host.Wait(2);
	}
}
