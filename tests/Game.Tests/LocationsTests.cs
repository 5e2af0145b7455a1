using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

public class LocationsTests
{
	const string Street = "01_clinic_street";

	// Job 11: the first visit's tip, a level link there and back, the scroll offset kept.
	[Fact]
	public void LevelLinkLeavesTheStreetAndComesBackWhereItWasScrolled()
	{
		StartOnClinicStreet();
		Assert.Equal("The clinic at last.", GameHarness.Find<TextMesh>("tipText").text);
		Assert.True(GameState.Has(Street + Scene.Suffix._visited));

		GameHarness.Find<Scene>(Street).x = 600;
		Assert.True(Host.Click("portal_02_entrance"));
		Host.Wait(1);
		Assert.Equal("02_clinic_entrance", App.screenStack.Top().name);
		Assert.Equal("02_clinic_entrance", Profiles.current.lastLevel);

		GameHarness.Find<TextMesh>("tipText").text = string.Empty;
		Assert.True(Host.Click("portal_01_ClinicStreet"));
		Host.Wait(1);
		Scene street = GameHarness.Find<Scene>(Street);
		Assert.Same(street, App.screenStack.Top());
		Assert.Equal(600f, street.x);
		// Not the first visit any more: no tip.
		Assert.Equal(string.Empty, GameHarness.Find<TextMesh>("tipText").text);
	}

	// Jobs 12 and 15: the car key from the inventory opens the car, the close-up closes itself; opened
	// again, the saw is taken and flies to the inventory; the close button closes it.
	[Fact]
	public void CarKeyOpensTheCarAndTheSawFliesToTheInventory()
	{
		StartOnClinicStreet();
		GameHarness.ConsoleLine("addtool 01_car_key");
		Assert.True(Host.Click("zoneZoomCar"));
		Host.Wait(1);
		Assert.Equal("01_zoom_car", App.screenStack.Top().name);

		Assert.True(Host.Click(SlotOf("01_car_key")));
		Assert.Equal("01_car_key", GenericPanel<InventoryPanel>.instance.activeTool.name);
		Assert.True(Host.Click("zoneApplyCarKey"));
		Assert.True(GameState.Has(Scene_01_zoom_car.GS_01_ZOOM_CAR_OPEN_DOOR));
		Assert.Null(GenericPanel<InventoryPanel>.instance.activeTool);
		Assert.DoesNotContain("01_car_key", Tools.GetAllAliveNames());
		Host.Wait(1);
		Assert.Equal(Street, App.screenStack.Top().name);

		Assert.True(Host.Click("zoneZoomCar"));
		Host.Wait(1);
		Assert.True(Host.Click("zoneFindSaw"));
		Assert.True(Tools.Have("01_medical_saw"));
		Assert.True(GameState.Has("01_zoom_car_find_saw"));
		Host.Wait(2);
		Assert.NotNull(SlotOf("01_medical_saw"));

		Assert.True(Host.Click("close_button"));
		Host.Wait(1);
		Assert.Equal(Street, App.screenStack.Top().name);
	}

	// Job 15: a tool where another is awaited gets a wrong-tool tip and goes back to its slot.
	[Fact]
	public void WrongToolIsAnsweredAndGoesBackToTheInventory()
	{
		StartOnClinicStreet();
		GameHarness.ConsoleLine("addtool 02_shovel");
		Assert.True(Host.Click("zoneZoomCar"));
		Host.Wait(1);

		string slot = SlotOf("02_shovel");
		Assert.True(Host.Click(slot));
		Assert.True(Host.Click("zoneApplyCarKey"));
		Assert.Contains(GameHarness.Find<TextMesh>("tipText").text, new[] { "That will not work here.", "Not with this.", "I need something else." });
		Assert.Null(GenericPanel<InventoryPanel>.instance.activeTool);
		Assert.False(GameState.Has(Scene_01_zoom_car.GS_01_ZOOM_CAR_OPEN_DOOR));
		Host.Wait(1);
		Assert.Contains("02_shovel", Tools.GetAllAliveNames());
		Assert.Equal(slot, SlotOf("02_shovel"));
		Transform icon = GameObject.Find(slot).GetComponent<InventorySlot>().toolIcon.transform;
		Assert.Equal(slot, icon.parent.name);
		Assert.Equal(new Vector3(0, 0, -25), icon.localPosition);
	}

	// Five tools on the four slots: the scroll buttons step the bar right, left and right again.
	[Fact]
	public void InventoryScrollsRightLeftAndRightAgain()
	{
		StartOnClinicStreet();
		GameHarness.ConsoleLine("addtool 01_car_key 02_shovel 01_bell 24_flashlight 30_razor");
		Host.Wait(2);
		string first = ToolAt(0);

		Assert.True(Host.Click("buttonScrollRight"));
		Host.Wait(1);
		string next = ToolAt(0);
		Assert.NotEqual(first, next);
		Assert.True(Host.Click("buttonScrollLeft"));
		Host.Wait(1);
		Assert.Equal(first, ToolAt(0));
		Assert.True(Host.Click("buttonScrollRight"));
		Host.Wait(1);
		Assert.Equal(next, ToolAt(0));
	}

	// Job 15: a click on the bar's title closes it; once the pointer has left, hovering at the bottom
	// edge opens it again.
	[Fact]
	public void InventoryClosedByItsTitleOpensAgainOnHover()
	{
		StartOnClinicStreet();
		GameObject.Find("invTitle").transform.position = new Vector3(960, 10, -9000);
		Host.MouseMove(960, 40);
		Host.Wait(1);
		Assert.True(InventoryPanel.instance.open);

		Assert.True(Host.Click("invTitle"));
		Assert.False(InventoryPanel.instance.open);
		Host.MouseMove(960, 500);
		Host.Wait(1);
		Host.MouseMove(960, 40);
		Host.Wait(1);
		Assert.True(InventoryPanel.instance.open);
	}

	// Job 12: the chip taken on the floor sends the player to the attic; the floor opens again after.
	[Fact]
	public void FloorCloseUpOpensAgainAfterItsChipWasTaken()
	{
		StartOnClinicStreet();
		GameHarness.ConsoleLine("setstate 17_tiny_attic_dialogue_movie_played true");
		App.LoadLevel("17_zoom_floor");
		Host.Wait(1);
		Assert.True(Host.Click("zoneFindChip"));
		Host.Wait(6);
		Assert.Equal("17_tiny_attic", App.screenStack.Top().name);

		App.LoadLevel("17_zoom_floor");
		Host.Wait(3);
		Assert.Equal("17_zoom_floor", App.screenStack.Top().name);
		Assert.False(GameHarness.Find<ActiveZone>("zoneFindChip").visible);
	}

	// Jobs 12 and 15: an animation played with no sound still ends its task. The steel plate cuts the dry
	// grass in 19_zoom_stones, which flies to the inventory; on 19_cliff Tim's zone comes back after his scream.
	[Fact]
	public void CutDryGrassFliesToTheInventoryAndTimCanBeClickedAgain()
	{
		StartOnClinicStreet();
		GameHarness.ConsoleLine("addtool 18_steel_plate");
		App.LoadLevel("19_zoom_stones");
		Host.Wait(1);
		Assert.True(Host.Click(SlotOf("18_steel_plate")));
		Assert.True(Host.Click("zoneApplyMetalPalte"));
		Host.Wait(3);
		Assert.True(Tools.Have("19_dry_grass"));

		App.LoadLevel("19_cliff");
		Host.Wait(1);
		Assert.True(Host.Click("zoneTim"));
		Host.Wait(2);
		Assert.True(GameHarness.Find<ActiveZone>("zoneTim").visible);
	}

	// Job 12: a clock part is given once and never lost: the left altar close-up stays open while its
	// chip lies there, though the ice axe was taken after the button; the dump's box link stays hidden
	// after its chip, and the box, opened again, gives no second part.
	[Fact]
	public void ClockPartsAreGivenOnceAndNotLost()
	{
		StartOnClinicStreet();
		GameHarness.ConsoleLine("setstate 14_zoom_left_trigger_zoneOpenPlate true");
		GameHarness.ConsoleLine("setstate 14_zoom_left_trigger_zonePushButton true");
		GameHarness.ConsoleLine("setstate 14_zoom_left_apply_zoneApplyHandle_28_handle true");
		App.LoadLevel("14_center_altar");
		Host.Wait(1);
		Assert.True(Host.Click("zoneZoomLeft"));
		Host.Wait(1);
		Assert.True(Host.Click("zoneFindIceAxe"));
		Host.Wait(3);
		Assert.Equal("14_zoom_left", App.screenStack.Top().name);
		Assert.True(Host.Click("zoneFindChip"));
		Host.Wait(4);
		Assert.True(GameState.Has("clock_parts_found_6"));
		Assert.Equal("14_center_altar", App.screenStack.Top().name);

		GameHarness.ConsoleLine("setstate 27_dump_trigger_zoneClickSandman true");
		GameHarness.ConsoleLine("setstate 27_dump_trigger_zoneClickDrema true");
		App.LoadLevel("27_dump");
		Host.Wait(1);
		Assert.True(Host.Click("zoneZoomBox"));
		Host.Wait(1);
		Assert.True(Host.Click("zoneFindChip"));
		Host.Wait(4);
		Assert.True(GameState.Has("clock_parts_found_7"));
		Assert.Equal("27_dump", App.screenStack.Top().name);
		App.LoadLevel("27_dump");
		Host.Wait(1);
		Assert.True(GameHarness.Find<ActiveZone>("zoneZoomBook").visible);
		Assert.False(GameHarness.Find<ActiveZone>("zoneZoomBox").visible);
		// The new parts seen on the clock, the box opened again: the clock gets no new part.
		GameHarness.ConsoleLine("setstate clock_visited true");
		App.LoadScreen("27_zoom_box");
		Host.Wait(4);
		Assert.Equal(true, GameState.Get("clock_visited"));
	}

	// Job 12: a close-up that disabled itself keeps its link hidden when its location replays the
	// trigger that first showed the link: the cave street's stone after the plate.
	[Fact]
	public void CloseUpLinkStaysHiddenAfterTheCloseUpDisabledItself()
	{
		StartOnClinicStreet();
		GameHarness.ConsoleLine("setstate 21_cave_street_trigger_zoneClickBenny true");
		GameHarness.ConsoleLine("addtool 18_steel_plate");
		App.LoadLevel("21_cave_street");
		Host.Wait(1);
		Assert.True(Host.Click("zoneZoomStone"));
		Host.Wait(1);
		Assert.True(Host.Click("zoneFindMedallionPart"));
		Host.Wait(2);
		Assert.True(Host.Click(SlotOf("18_steel_plate")));
		Assert.True(Host.Click("zoneApplyMetalPlate"));
		Host.Wait(4);
		Assert.True(GameState.Has("21_zoom_stone_disabled"));
		App.LoadLevel("21_cave_street");
		Host.Wait(1);
		Assert.True(GameHarness.Find<ActiveZone>("zoneFindRag").visible);
		Assert.False(GameHarness.Find<ActiveZone>("zoneZoomStone").visible);
	}

	// Jobs 12 and 15: the right altar close-up's button pushed first, its link stays until its pliers
	// are taken; then the close-up closes itself and the link goes.
	[Fact]
	public void RightAltarCloseUpStaysReachableUntilItsPliersAreTaken()
	{
		StartOnClinicStreet();
		GameHarness.ConsoleLine("setstate 14_zoom_right_apply_zoneApplyFireSign_14_fire_sign true");
		GameHarness.ConsoleLine("setstate 14_zoom_right_trigger_zoneOpenPanel true");
		App.LoadLevel("14_center_altar");
		Host.Wait(1);
		Assert.True(Host.Click("zoneZoomRight"));
		Host.Wait(1);
		Assert.True(Host.Click("zonePushButton"));
		Host.Wait(2);
		Assert.Equal("13_dreamworld_3", App.screenStack.Top().name);

		App.LoadLevel("14_center_altar");
		Host.Wait(1);
		Assert.True(Host.Click("zoneZoomRight"));
		Host.Wait(1);
		Assert.Equal("14_zoom_right", App.screenStack.Top().name);
		Assert.True(Host.Click("zoneFindPliers"));
		Host.Wait(4);
		Assert.True(Tools.Have("08_boltcutters"));
		Assert.Equal("14_center_altar", App.screenStack.Top().name);
		Assert.False(GameHarness.Find<ActiveZone>("zoneZoomRight").visible);
	}

	// Job 12: the boat close-up closes itself only once its own eye is found, whatever other eye was
	// found before; its link is gone after. (Opened as a level: its location has eyes of the same
	// zone names.)
	[Fact]
	public void BoatCloseUpWaitsForItsOwnEye()
	{
		StartOnClinicStreet();
		GameHarness.ConsoleLine("setstate find_beholder_100 true");
		GameHarness.ConsoleLine("addtool 102_sleeping_dart");
		App.LoadLevel("102_zoom_boat");
		Host.Wait(1);
		Assert.True(Host.Click("zoneFindOarlock"));
		Host.Wait(2);
		Assert.True(Host.Click(SlotOf("102_sleeping_dart")));
		Assert.True(Host.Click("zoneApplySleepingDart"));
		Host.Wait(4);
		Assert.True(Tools.Have("102_tranquilizer"));
		Assert.False(GameState.Has("102_zoom_boat_disabled"));

		Assert.True(Host.Click("zoneHide"));
		Host.Wait(2);
		Assert.True(Host.Click("zoneIdle"));
		Host.Wait(3);
		Assert.True(Beholder.IsFindBeholder(118));
		Assert.True(GameState.Has("102_zoom_boat_disabled"));
		App.LoadLevel("102_dreamworld_green");
		Host.Wait(1);
		Assert.False(GameHarness.Find<ActiveZone>("zoneZoomBoat").visible);
	}

	// Job 15: a tool given after a hidden-object round without the round's flag (the chain saw of
	// 20_landsleep) is shown on the found-item screen; its OK flies it to the inventory.
	[Fact]
	public void ChainSawAfterTheRoundIsShownOnTheFoundItemScreen()
	{
		StartOnClinicStreet();
		GameHarness.ConsoleLine("setstate 20_ho_completed true");
		App.LoadLevel("20_landsleep");
		Host.Wait(1);
		Assert.Equal("tool_found_screen", App.screenStack.Top().name);
		Assert.True(Host.Click("buttonOk"));
		Host.Wait(2);
		Assert.Equal("20_landsleep", App.screenStack.Top().name);
		Assert.NotNull(SlotOf("20_chain_saw"));
	}

	// Main menu, Play, the mode's OK, the intro skipped, the tutorial declined: the first location.
	static void StartOnClinicStreet()
	{
		GameHarness.Start(BuildScenes, GameHarness.CheatsIni);
		GameHarness.ToMainMenu("Bob");
		Host.Click("playButton");
		Host.Wait(1);
		Host.Click("buttonOK");
		Host.Wait(2);
		Host.Click("skip_button");
		Host.Wait(2);
		Host.Click("no");
		Host.Wait(1);
	}

	// The tool in the slot at this place of the bar (slots move from place to place as it scrolls).
	static string ToolAt(int place)
	{
		return GameObject.Find("slot_parent" + place).GetComponentInChildren<InventorySlot>().tool.name;
	}

	static string SlotOf(string tool)
	{
		foreach (InventorySlot slot in GenericPanel<InventoryPanel>.instance.slots)
		{
			if (slot.tool != null && slot.tool.name == tool)
			{
				return slot.name;
			}
		}
		return null;
	}

	// What the scenes hold: the inventory bar's four slots, each under a parent of its own along the
	// bottom edge, and the spare slot "item_slot_ex" off the bar; the street's scroll range (x from -400 to 800).
	static void BuildScenes(GameObject root)
	{
		if (root.name == Street)
		{
			SetField(root.GetComponent<Scene>(), typeof(Scene), "m_scrollLeftDistance", 800f);
			SetField(root.GetComponent<Scene>(), typeof(Scene), "m_scrollRightDistance", 400f);
		}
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
		SetField(panel, typeof(InventoryPanel), "m_slotsEx", slots);
	}

	static InventorySlot AddSlot(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = Vector3.zero;
		go.AddComponent<BoxCollider>().size = new Vector3(100, 100, 1);
		return go.AddComponent<InventorySlot>();
	}

	static void SetField(object owner, System.Type type, string field, object value)
	{
		type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(owner, value);
	}
}
