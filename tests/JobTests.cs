using UnityEngine;
using Xunit;

/// <summary>One test for each job of the game, in the order of shared/JOBS.md.</summary>
public class JobTests : Scene
{
	[Fact]
	public void Job01_MenuKeyOneLoadsScene2AndKeyTwoScene1()
	{
		Make<SelectGameType>("Menu");
		Tap("Alpha1");
		Assert.Equal("Scene2", Application.loadedLevelName);
		Tap("Keypad2");
		Assert.Equal("Scene1", Application.loadedLevelName);
	}
}
