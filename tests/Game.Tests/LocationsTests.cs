using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

public class LocationsTests
{
	const string Cheats = "language = EN\nCommandLineInit = 1953658213\n";

	[Fact]
	public void Explore()
	{
		StartOnClinicStreet();
		System.Console.WriteLine("TOP " + App.screenStack.Top().name);
		System.Console.WriteLine(Host.Shown());
		Console("addtool 01_car_key");
		Host.Wait(1);
		System.Console.WriteLine("HAVE " + Tools.Have("01_car_key") + " cheats " + App.CHEATS_ENABLED);
		Assert.True(Host.Click("zoneZoomCar"));
		Host.Wait(1);
		System.Console.WriteLine("TOP " + App.screenStack.Top().name);
		Assert.True(Host.Click("slot0"));
		System.Console.WriteLine("ACTIVE " + GenericPanel<InventoryPanel>.instance.activeTool);
		Assert.True(Host.Click("zoneApplyCarKey"));
		System.Console.WriteLine("OPEN " + GameState.Has("gs_01_zoom_car_open_door"));
		Host.Wait(2);
		System.Console.WriteLine("TOP " + App.screenStack.Top().name);
		System.Console.WriteLine(Host.Shown());
	}

	// Main menu, Play, the mode's OK, the intro skipped: the first location.
	static void StartOnClinicStreet()
	{
		SetResources();
		GameHarness.Start(BuildInventory, Cheats);
		GameHarness.ToMainMenu("Bob");
		Host.Click("playButton");
		Host.Wait(1);
		Host.Click("buttonOK");
		Host.Wait(2);
		Host.Click("skip_button");
		Host.Wait(2);
		// The tutorial is offered on the first location: declined.
		Host.Click("no");
		Host.Wait(1);
	}

	static void Console(string line)
	{
		Host.PressKey(KeyCode.BackQuote);
		System.Console.WriteLine("VIS " + global::Console.visible);
		Host.TypeText(line);
		Host.PressKey(KeyCode.BackQuote);
	}

	// The inventory bar as its scene holds it: four slots, each under a parent of its own along the
	// bottom edge, and the spare slot "item_slot_ex" off the bar.
	static void BuildInventory(GameObject root)
	{
		InventoryPanel panel = root.GetComponent<InventoryPanel>();
		if (panel == null)
		{
			return;
		}
		InventorySlot[] slots = new InventorySlot[4];
		for (int i = 0; i < slots.Length; i++)
		{
			GameObject parent = new GameObject("slot_parent" + i);
			parent.transform.parent = root.transform;
			parent.transform.localPosition = new Vector3(700 + i * 130, 50, 0);
			slots[i] = AddSlot(parent, "slot" + i);
		}
		AddSlot(root, "item_slot_ex").transform.localPosition = new Vector3(600, -200, 0);
		typeof(InventoryPanel).GetField("m_slotsEx", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(panel, slots);
	}

	static InventorySlot AddSlot(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
		return go.AddComponent<InventorySlot>();
	}

	static void SetResources([CallerFilePath] string file = "")
	{
		Host.SetResourcesFolder(Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", "..", "Resources")));
	}
}
