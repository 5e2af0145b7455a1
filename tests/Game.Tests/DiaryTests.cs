using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class DiaryTests
{
	[Fact]
	public void Explore()
	{
		GameHarness.Start(null, "language = EN\nCommandLineInit = 1953658213\n");
		GameHarness.ToMainMenu("Bob");
		Profiles.current.options.gameType = GameType.Easy;
		App.StartPlaying("06_dreamworld_1");
		Host.Wait(2);
		System.Console.WriteLine("TOP " + App.screenStack.Top().name);
		GameObject benny = GameObject.Find("zoneBenny");
		Vector3 p = benny.transform.position;
		p.z = -10000;
		foreach (RaycastHit h in Physics.RaycastAll(p, Vector3.forward, 100000))
		{
			System.Console.WriteLine("HIT " + h.collider.gameObject.name + " " + h.collider.transform.position);
		}
		Host.MouseMove(621, 780);
		Host.Step(Host.FrameStep);
		foreach (string f in new string[] { "s_targetResponders", "s_trackingMouse", "s_objUnderMouse", "s_pinchedNow" })
		{
			var fi = typeof(App).GetField(f, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public);
			System.Console.WriteLine("FIELD " + f + " = " + (fi == null ? "?" : "" + fi.GetValue(null)));
		}
		ActiveZone z = benny.GetComponent<ActiveZone>();
		System.Console.WriteLine("FROZEN " + typeof(MonoBehaviourEx).GetProperty("frozen", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public).GetValue(z, null) + " handlers " + (z.onMouseClick == null ? 0 : z.onMouseClick.GetInvocationList().Length));
		Host.Click("zoneBenny");
		Host.Wait(10);
		System.Console.WriteLine(Host.Shown());
	}
}
