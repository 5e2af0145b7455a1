using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

public class HintsTests
{
	// Job 16: in a close-up with a tool task waiting, the hint circles the task's zone, spends one of the
	// five hints (counted beside the button outside unlimited mode) and cools down 30 s, drained at half
	// speed outside casual.
	[Fact]
	public void HintButtonCirclesTheWaitingTaskThenCoolsDown()
	{
		StartInClinicStreet("checkBoxExpert");
		Assert.NotNull(GameObject.Find("hintsLeft"));
		GameHarness.ConsoleLine("addtool 02_shovel");
		Host.Wait(7);
		Assert.True(Host.Click("zoneZoomSnow"));
		Host.Wait(1);

		Assert.True(Host.Click("hintButton"));
		IngamePanel panel = IngamePanel.instance;
		Assert.True(panel.hintCircle.visible);
		Assert.Equal(GameObject.Find("zoneApplyShovel").transform.position.x, panel.hintCircle.transform.position.x);
		Assert.Equal(4, panel.hintsCount);

		Host.Wait(40);
		Assert.True(Host.Click("hintButton"));
		Assert.Equal("The hint is recharging.", GameObject.Find("tipText").GetComponent<TextMesh>().text);
		Assert.Equal(4, panel.hintsCount);
		Host.Wait(21);
		Assert.True(Host.Click("hintButton"));
		Assert.Equal(3, panel.hintsCount);
	}

	// In a wide location the transition button scrolls to its off-screen link; a hint on a tool task
	// then scrolls back to the task's zone and opens the inventory with a pulse on the tool's slot.
	[Fact]
	public void TransitionScrollsToTheLinkThenHintScrollsBackAndPulsesTheToolSlot()
	{
		StartInClinicStreet("checkBoxExpert");
		GameHarness.ConsoleLine("addtool 24_flashlight");
		App.LoadLevel("25_old_ship");
		Host.Wait(1);
		Scene ship = (Scene)App.screenStack.Top();

		Assert.True(Host.Click("transitionButton"));
		Host.Wait(2);
		Assert.Equal(-800, ship.x);

		Assert.True(Host.Click("hintButton"));
		Assert.Equal("hintCircle", GameObject.Find("tool_24_flashlight").transform.GetChild(0).name);
		Assert.True(InventoryPanel.instance.open);
		Host.Wait(2);
		Assert.Equal(0, ship.x);
	}

	// Every close-up seen and nothing to do anywhere: the global_hint_empty tip. Then with a tool for the
	// snow close-up, the hint points at its link from the street, with a short cooldown.
	[Fact]
	public void GlobalHintTellsNothingLeftElsePointsToTheLinkWithWork()
	{
		StartInClinicStreet("checkBoxExpert");
		Host.Wait(7);
		foreach (string zoom in new string[] { "zoneZoomCar", "zoneZoomSnow" })
		{
			Assert.True(Host.Click(zoom));
			Host.Wait(1);
			Assert.True(Host.Click("close_button"));
			Host.Wait(2);
		}

		Assert.True(Host.Click("hintButton"));
		Assert.Equal("Nothing left to do here.", GameObject.Find("tipText").GetComponent<TextMesh>().text);
		Assert.Equal(5, IngamePanel.instance.hintsCount);

		GameHarness.ConsoleLine("addtool 02_shovel");
		Assert.True(Host.Click("hintButton"));
		IngamePanel panel = IngamePanel.instance;
		Assert.True(panel.hintCircle.visible);
		Assert.Equal(GameObject.Find("zoneZoomSnow").transform.position.x, panel.hintCircle.transform.position.x);
		Assert.True(panel.hintCooldown <= 3);
	}

	// With a tool in hand the button opens the tool's help picture; turned back to within 10 degrees
	// of zero, from below as from above, it completes; at 40 degrees it stays.
	[Fact]
	public void ToolHelpPictureCompletesWhenTurnedBack()
	{
		StartInClinicStreet("checkBoxExpert");
		GameHarness.ConsoleLine("addtool 02_shovel");
		Host.Wait(7);
		GameState.Set("gs_hint_screen_container_angle_x", -60f);
		GameState.Set("gs_hint_screen_container_angle_y", -60f);
		GameState.Set("gs_hint_screen_container_angle_z", 0f);
		Assert.True(Host.Click("item_slot_0"));
		Assert.True(Host.Click("hintButton"));
		Host.Wait(1);
		Assert.Equal("hint_screen", App.screenStack.Top().name);

		Transform container = GameObject.Find("container").transform;
		Assert.False(GameObject.Find("flash").GetComponent<CompositionSequence>().visible);
		Turn(container, -40);
		Host.Wait(1);
		Assert.Equal(-40, Signed(container.localEulerAngles.x), 0);
		Assert.False(GameObject.Find("flash").GetComponent<CompositionSequence>().visible);
		Turn(container, -5);
		Host.Wait(1);
		Assert.Equal(Vector3.zero, container.localEulerAngles);
		Assert.True(GameObject.Find("flash").GetComponent<CompositionSequence>().visible);
	}

	// Job 17: a first casual game offers the tutorial; its step lets only its objects take clicks,
	// skip ends it, and the step reached is saved.
	[Fact]
	public void TutorialIsOfferedLimitsClicksSavesItsStepAndSkips()
	{
		StartInClinicStreet("checkBoxCasual");
		Assert.True(Host.Click("yes"));
		Host.Wait(7);
		Assert.True(TutorialDisplay.CurrentTutorilWindow.visible);

		Assert.True(Host.Click("zoneZoomSnow"));
		Host.Wait(1);
		Assert.Equal("01_clinic_street", App.screenStack.Top().name);

		Assert.True(Host.Click("portal_02_entrance"));
		Host.Wait(2);
		Assert.Equal(1, Tutorial.currentStep);
		Assert.Equal("02_clinic_entrance", App.screenStack.Top().name);

		Assert.True(Host.Click("skip_button"));
		Assert.True(Tutorial.isComplete);
		Assert.Null(TutorialDisplay.CurrentTutorilWindow);

		Host.Wait(1);
		GameHarness.Restart(s_folder, BuildScenes);
		Host.Wait(8);
		Assert.Equal(1, Tutorial.currentStep);
	}

	// Job 17: tutorial step 17 in 07_tv locks the inventory bar and asks for a click on its lock; a click on
	// the lock shown finishes the step, whatever the lock state before.
	[Fact]
	public void TutorialStepOnTheInventoryLockFinishesOnTheLockShown()
	{
		StartInClinicStreet("checkBoxCasual");
		Assert.True(Host.Click("yes"));
		Host.Wait(2);
		GameHarness.ConsoleLine("setstate tutorial_current_step 17");
		GameHarness.ConsoleLine("setstate 07_tv_bell_found true");
		App.LoadLevel("07_tv");
		Host.Wait(2);

		Assert.True(GenericPanel<InventoryPanel>.instance.btnInventoryLocked.visible);
		Assert.True(Host.Click("btnInventoryLocked"));
		Assert.Equal(18, Tutorial.currentStep);
	}

	// Turns the help picture by dragging on its circle until its rotation eases to `angle` on both axes.
	static void Turn(Transform container, float angle)
	{
		float rx = Signed(container.localEulerAngles.x);
		float ry = Signed(container.localEulerAngles.y);
		Host.MouseMove(960, 540);
		Host.Step(Host.FrameStep);
		Host.MouseButton(0, true);
		Host.Step(Host.FrameStep);
		Host.MouseMove(960 - angle + ry, 540 - angle + rx);
		Host.Wait(3);
		Host.MouseButton(0, false);
		Host.Step(Host.FrameStep);
	}

	static float Signed(float angle)
	{
		return angle > 180 ? angle - 360 : angle;
	}

	static string s_folder;

	static void StartInClinicStreet(string mode)
	{
		s_folder = GameHarness.Start(BuildScenes, GameHarness.CheatsIni);
		GameHarness.ToMainMenu("Bob");
		Assert.True(Host.Click("playButton"));
		Host.Wait(1);
		Assert.True(Host.Click(mode));
		Assert.True(Host.Click("buttonOK"));
		Host.Wait(2);
		Assert.True(Host.Click("skip_button"));
		Host.Wait(3);
	}

	// What the panels' scenes hold: the inventory's nine slots (each under its own holder on the bar) and its
	// spare slot, and the hint circle's follower.
	static void BuildScenes(GameObject root)
	{
		if (root.name == "inventory_panel")
		{
			Transform bar = root.transform.Find("anim_inv_open");
			// The bar's title lies along the bar, not over the in-game panel's buttons.
			root.transform.Find("invTitle").position = new Vector3(960, 10, -10);
			InventorySlot[] slots = new InventorySlot[9];
			for (int i = 0; i < slots.Length; i++)
			{
				GameObject holder = new GameObject("slot_holder_" + i);
				holder.transform.parent = bar;
				holder.transform.position = new Vector3(400 + i * 140, 60, -10);
				slots[i] = NewSlot("item_slot_" + i, holder.transform);
			}
			NewSlot("item_slot_ex", bar).transform.position = new Vector3(400, -150, -10);
			typeof(InventoryPanel).GetField("m_slotsEx", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(root.GetComponent<InventoryPanel>(), slots);
		}
		else if (root.name == "ingame_panel")
		{
			root.transform.Find("hintCircle").gameObject.AddComponent<TransformSynchronizer>();
		}
		else if (root.name == "25_old_ship")
		{
			// Wide: its right part lies 800 px past the screen, where the way down is.
			typeof(Scene).GetField("m_scrollRightDistance", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(root.GetComponent<Scene>(), 800f);
			root.transform.Find("portal_23_Batiscaf").localPosition = new Vector3(2400, 500, 0);
			root.transform.Find("zoneApplyFlashlight").localPosition = new Vector3(300, 500, 0);
		}
		else if (root.name == "hint_screen")
		{
			// The drag circle lies over the picture, in front of it.
			Transform circle = root.transform.Find("circleZone");
			circle.position = new Vector3(960, 540, -50);
			circle.GetComponent<BoxCollider>().size = new Vector3(600, 600, 1);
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
}
