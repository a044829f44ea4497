using EngineHost;
using UnityEngine;
using Xunit;

public class MenuTests : EngineTest
{
	[Fact]
	public void LoadingScreenOpensTheMainMenuAfterOneAndAHalfSeconds()
	{
		Host.Add<LoadingScript>(Host.Make("Loading"));
		Host.RunFor(1.4f);
		Assert.Equal("", Application.loadedLevelName);
		Host.RunFor(0.2f);
		Assert.Equal("MainMenuScene", Application.loadedLevelName);
	}
}
