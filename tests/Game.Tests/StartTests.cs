using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void StartReachesTheMainMenuAndAsksForAName()
	{
		GameHarness.Start();
		GameHarness.ToMainMenu("Bob");

		Assert.NotNull(GameObject.Find("main_menu"));
		Assert.Equal("Bob", Profiles.current.name);
	}
}
