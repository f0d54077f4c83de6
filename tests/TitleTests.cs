using UnityEngine;
using Xunit;

public class TitleTests : GameTest
{
	[Fact]
	public void FirstRunOpensTheTutorialAndLaterRunsTheMainMenu()
	{
		// Loading with false sends the title to TutorialMode after about two seconds, while a
		// plain Load goes to MainMenu.
		Load("Title", false);
		Play("run 1.9");
		Assert.Equal("Title", Engine.SceneName);
		Play("run 0.2");
		Assert.Equal("TutorialMode", Engine.SceneName);

		Load("Title");
		Play("run 2.1");
		Assert.Equal("MainMenu", Engine.SceneName);
	}
}
