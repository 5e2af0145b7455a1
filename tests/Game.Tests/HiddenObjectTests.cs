using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

public class HiddenObjectTests
{
	const string Round = "34_bathroom_ho";

	static readonly string[] s_items = { "soap", "comb", "brush", "sponge", "towel", "razor", "mirror", "cup", "bottle", "key", "coin", "ring" };

	[Fact]
	public void RoundFromTheBathroomIsPlayedToTheEnd()
	{
		StartInBathroom();

		Assert.True(Host.Click("zoneHO"));
		Host.Wait(1);
		HiddenObjectScene scene = GameHarness.Find<HiddenObjectScene>(Round);
		Assert.Same(scene, App.screenStack.Top());

		// The list: every allowed item, none named "layer"/"background", not the banned one; shown from table 34_bathroom_ho.
		Assert.Equal(s_items.Length, scene.globalTask.subTasks.Count);
		foreach (string item in s_items)
		{
			Assert.Equal("The " + item, HiddenObjectPanel.GetTaskDestription(item).text);
		}
		Assert.Null(HiddenObjectPanel.GetTaskDestription("background_tiles"));
		Assert.Null(HiddenObjectPanel.GetTaskDestription("banned_duck"));

		foreach (string item in s_items)
		{
			Assert.True(Host.Click(item));
			Assert.True(GameState.Has(Round + "[" + item + "]fnd"));
		}
		Host.Wait(2);

		Assert.Equal((int)HOState.State.Reality, HOState.GetState(Round));
		Assert.True(GameState.Has("34_ho_completed"));
		Assert.Equal("34_bathroom", App.screenStack.Top().name);
	}

	static void StartInBathroom()
	{
		SetResources();
		GameHarness.Start(BuildItems);
		GameHarness.ToMainMenu("Bob");
		App.StartPlaying("34_bathroom");
		Host.Wait(1);
	}

	// The round's items as the scene holds them: HOItems under its root, one row apart from the blank fields.
	static void BuildItems(GameObject root)
	{
		if (root.GetComponent<HiddenObjectPanel>() != null)
		{
			AddChild<Sprite>(root, "ho_panel_background", Vector3.zero);
		}
		if (root.GetComponent<InventoryPanel>() != null)
		{
			AddChild<InventorySlot>(root, "item_slot_ex", Vector3.zero);
		}
		if (root.name == "34_bathroom")
		{
			// The link stands clear of the panels' blank buttons on the bottom row.
			root.transform.Find("zoneHO").localPosition = new Vector3(960, 300, 0);
		}
		if (root.name != Round)
		{
			return;
		}
		List<string> names = new List<string>(s_items);
		names.Add("background_tiles");
		names.Add("banned_duck");
		for (int i = 0; i < names.Count; i++)
		{
			GameObject go = new GameObject(names[i]);
			go.transform.parent = root.transform;
			go.transform.localPosition = new Vector3(80 + (i % 7) * 120, 500 + (i / 7) * 120, -10);
			HOItem item = go.AddComponent<HOItem>();
			go.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
			if (names[i] == "banned_duck")
			{
				root.GetComponent<HiddenObjectScene>().bannedItemsForFirstPass.Add(item);
			}
		}
	}

	static T AddChild<T>(GameObject root, string name, Vector3 position) where T : Component
	{
		GameObject go = new GameObject(name);
		go.transform.parent = root.transform;
		go.transform.localPosition = position;
		return go.AddComponent<T>();
	}

	static void SetResources([CallerFilePath] string file = "")
	{
		Host.SetResourcesFolder(Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", "..", "Resources")));
	}
}
