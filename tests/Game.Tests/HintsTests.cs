using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

public class HintsTests
{
	[Fact]
	public void Explore()
	{
		StartInClinicStreet("checkBoxExpert");
		System.Console.WriteLine("TOP " + App.screenStack.Top().name + " gameType " + Profiles.current.options.gameType);
		System.Console.WriteLine(Host.Shown());
		System.Console.WriteLine("cheats " + App.CHEATS_ENABLED);
		Cheat("addtool 02_shovel");
		System.Console.WriteLine("tools " + string.Join(",", Tools.GetAllAliveNames()));
		Host.Wait(7);
		Assert.True(Host.Click("zoneZoomSnow"));
		Host.Wait(2);
		System.Console.WriteLine("TOP " + App.screenStack.Top().name + " hints " + IngamePanel.instance.hintsCount);
		Assert.True(Host.Click("hintButton"));
		Host.Wait(0.5f);
		System.Console.WriteLine("circle " + IngamePanel.instance.hintCircle.visible + " at " + IngamePanel.instance.hintCircle.transform.position + " hints " + IngamePanel.instance.hintsCount + " cd " + IngamePanel.instance.hintCooldown);
		System.Console.WriteLine(Host.Shown());
	}

	static void StartInClinicStreet(string mode)
	{
		SetResources();
		GameHarness.Start(BuildScenes, "language = EN\nCommandLineInit = 1953658213\n");
		GameHarness.ToMainMenu("Bob");
		Assert.True(Host.Click("playButton"));
		Host.Wait(1);
		Assert.True(Host.Click(mode));
		Assert.True(Host.Click("buttonOK"));
		Host.Wait(2);
		Assert.True(Host.Click("skip_button"));
		Host.Wait(3);
	}

	// A line typed into the developer console.
	static void Cheat(string line)
	{
		Host.PressKey(KeyCode.BackQuote);
		System.Console.WriteLine("console visible " + Console.visible);
		Host.TypeText(line);
		Host.PressKey(KeyCode.BackQuote);
	}

	// What the panels' scenes hold: the inventory's nine slots (each under its own holder on the bar) and its
	// spare slot, and the hint circle's follower.
	static void BuildScenes(GameObject root)
	{
		if (root.name == "inventory_panel")
		{
			Transform bar = root.transform.Find("anim_inv_open");
			InventorySlot[] slots = new InventorySlot[9];
			for (int i = 0; i < slots.Length; i++)
			{
				GameObject holder = new GameObject("slot_holder_" + i);
				holder.transform.parent = bar;
				holder.transform.position = new Vector3(400 + i * 140, 60, -5600);
				slots[i] = NewSlot("item_slot_" + i, holder.transform);
			}
			NewSlot("item_slot_ex", bar).transform.position = new Vector3(400, -150, -5600);
			typeof(InventoryPanel).GetField("m_slotsEx", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(root.GetComponent<InventoryPanel>(), slots);
		}
		else if (root.name == "ingame_panel")
		{
			root.transform.Find("hintCircle").gameObject.AddComponent<TransformSynchronizer>();
		}
	}

	static InventorySlot NewSlot(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(0, 0, 0);
		go.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
		return go.AddComponent<InventorySlot>();
	}

	static void SetResources([CallerFilePath] string file = "")
	{
		Host.SetResourcesFolder(Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", "..", "Resources")));
	}
}
