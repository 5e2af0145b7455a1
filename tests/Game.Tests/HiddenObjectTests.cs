/*
 * Hidden-object rounds are driven through the harness: each test starts a game whose scenes are
 * filled by BuildScene, reaches the bathroom through StartInBathroom, then enters the round with
 * EnterRound, which also checks that the round scene is on top of the screen stack. Tests click
 * items by name or click empty screen points, wait simulated seconds, and check the saved flags of
 * the form round[item]fnd and the round's task list. StartInBathroom has to come before
 * EnterRound, because the round's link is clicked from the bathroom.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

/// <summary>
/// Hidden-object rounds (job 13), played in 34_bathroom_ho, entered from 34_bathroom by its HO link.
/// </summary>
public class HiddenObjectTests
{
	const string Round = "34_bathroom_ho";

	static readonly string[] s_items = { "soap", "comb", "brush", "sponge", "towel", "razor", "mirror", "cup", "bottle", "key", "coin", "ring" };

	[Fact]
	public void RoundFromTheBathroomIsPlayedToTheEnd()
	{
		StartInBathroom(s_items);
		HiddenObjectScene scene = EnterRound();

		// Twelve allowed items are the whole list: the "background" item and the banned one stay out.
		Assert.Equal(s_items.Length, scene.globalTask.subTasks.Count);
		foreach (string item in s_items)
		{
			Assert.Equal("The " + item, HiddenObjectPanel.GetTaskDestription(item).text);
		}

		// Every item but the last, "ring", is found, so the hint below has a single target left.
		for (int i = 0; i < s_items.Length - 1; i++)
		{
			Assert.True(Host.Click(s_items[i]));
			Assert.True(GameState.Has(Round + "[" + s_items[i] + "]fnd"));
		}
		Host.Wait(1.5f);
		Assert.False(scene.GetObject<HOItem>("soap").visible);
		Assert.Equal(Color.gray, HiddenObjectPanel.GetTaskDestription("soap").renderer.material.color);

		// A hint count is set so the hint button has a hint to spend.
		IngamePanel.instance.hintsCount = 5;
		Assert.True(Host.Click("hintButton"));
		Assert.Equal("ring", scene.lastHintedName);
		Host.Wait(3);

		Assert.True(Host.Click("ring"));
		Host.Wait(2);
		Assert.Equal((int)HOState.State.Reality, HOState.GetState(Round));
		Assert.True(GameState.Has("34_ho_completed"));
		Assert.Equal("34_bathroom", App.screenStack.Top().name);
		// The bathroom hands out its reward for the round (found-tool flight in a black-and-white location).
		Host.Wait(3);
		Assert.True(Tools.Have("34_vanish"));
	}

	[Fact]
	public void ThreeQuickWrongClicksBlockTheItemsForTwoAndAHalfSeconds()
	{
		StartInBathroom(s_items);
		EnterRound();

		// Two wrong clicks, then a third after they expired: no penalty.
		Host.Click(1500, 600);
		Host.Click(1500, 600);
		// This pause lets the first two wrong clicks lapse before the third.
		Host.Wait(0.6f);
		Host.Click(1500, 600);
		Host.Click("comb");
		Assert.True(GameState.Has(Round + "[comb]fnd"));

		Host.Click(1500, 600);
		Host.Click(1500, 600);
		Host.Click(1500, 600);
		Host.Click("soap");
		Assert.False(GameState.Has(Round + "[soap]fnd"));
		// This wait matches the block length in the test's name, so the same click on soap now
		// succeeds.
		Host.Wait(2.5f);
		Host.Click("soap");
		Assert.True(GameState.Has(Round + "[soap]fnd"));
	}

	[Fact]
	public void RoundLeftHalfDoneKeepsItsListAndFinds()
	{
		// With eighteen items placed, the test reads the list back from the scene instead of
		// assuming it, then checks that the same list survives leaving and re-entering.
		List<string> many = new List<string>(s_items);
		many.AddRange(new string[] { "glass", "pipe", "watch", "spoon", "pen", "bell" });
		StartInBathroom(many.ToArray());
		HiddenObjectScene scene = EnterRound();
		List<string> list = TaskNames(scene);
		Host.Click(list[0]);
		Host.Click(list[5]);
		Host.Wait(1.5f);

		Assert.True(Host.Click("returnButton"));
		Host.Wait(1);
		Assert.Equal("34_bathroom", App.screenStack.Top().name);
		scene = EnterRound();

		Assert.Equal(list, TaskNames(scene));
		Assert.Equal(2, scene.globalTask.subTasks.FindAll(t => t.complete).Count);
		Assert.False(scene.GetObject<HOItem>(list[0], true).visible);
		Assert.Equal(Color.grey, HiddenObjectPanel.GetTaskDestription(list[5]).renderer.material.color);
	}

	static HiddenObjectScene EnterRound()
	{
		Assert.True(Host.Click("zoneHO"));
		Host.Wait(1);
		HiddenObjectScene scene = GameHarness.Find<HiddenObjectScene>(Round);
		Assert.Same(scene, App.screenStack.Top());
		return scene;
	}

	static List<string> TaskNames(HiddenObjectScene scene)
	{
		// Each subtask is cast to FindObjectTask, so a subtask of another kind would throw
		// InvalidCastException here.
		return scene.globalTask.subTasks.ConvertAll(t => ((FindObjectTask)t).reference.name);
	}

	static void StartInBathroom(string[] items)
	{
		// The harness adds BuildScene to Host.levelBuilt, so it runs for every level built, not
		// just the round.
		GameHarness.Start(root => BuildScene(root, items));
		GameHarness.ToMainMenu("Bob");
		App.StartPlaying("34_bathroom");
		Host.Wait(1);
	}

	// What the scenes would hold: the panels' named parts, the bathroom's link clear of the panels' blank buttons,
	// the round's HOItems under its root (plus one "background" item and one banned for the first pass).
	static void BuildScene(GameObject root, string[] items)
	{
		if (root.GetComponent<HiddenObjectPanel>() != null)
		{
			AddChild<Sprite>(root, "ho_panel_background", Vector3.zero);
		}
		if (root.GetComponent<InventoryPanel>() != null)
		{
			AddChild<InventorySlot>(root, "item_slot_ex", Vector3.zero);
		}
		if (root.GetComponent<IngamePanel>() != null)
		{
			root.transform.Find("hintButton").localPosition = new Vector3(1500, 800, 0);
			root.transform.Find("hintCircle").gameObject.AddComponent<TransformSynchronizer>();
		}
		if (root.name == "34_bathroom")
		{
			root.transform.Find("zoneHO").localPosition = new Vector3(960, 300, 0);
		}
		// Every scene other than the round stops here, after its panel or link adjustments.
		if (root.name != Round)
		{
			return;
		}
		List<string> names = new List<string>(items);
		names.Add("background_tiles");
		names.Add("banned_duck");
		for (int i = 0; i < names.Count; i++)
		{
			// Items sit seven to a row, 120 px apart. For example, index 8 lands at (200, 620).
			// With twelve given items, the banned one is index 13, at (800, 620).
			HOItem item = AddChild<HOItem>(root, names[i], new Vector3(80 + (i % 7) * 120, 500 + (i / 7) * 120, -10));
			// The 100 px boxes leave 20 px gaps, so each click by name hits only its own item.
			item.gameObject.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
			if (names[i] == "banned_duck")
			{
				root.GetComponent<HiddenObjectScene>().bannedItemsForFirstPass.Add(item);
			}
		}
	}

	static T AddChild<T>(GameObject root, string name, Vector3 position) where T : Component
	{
		GameObject go = new GameObject(name);
		// The parent is set first so the position that follows is local to root.
		go.transform.parent = root.transform;
		go.transform.localPosition = position;
		return go.AddComponent<T>();
	}
}
