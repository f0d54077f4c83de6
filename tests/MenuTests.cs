/*
 * Drives the main menu, main game and missions screen through text commands given to Play, then
 * checks which objects are active, what was printed, which scene is loaded and what the labels
 * say. Menu or Load sets up a test, and each later Engine.Load counts as one more launch. Stored
 * values carry over those reloads, which the launch-count, stats and missions tests rely on.
 * EndRun uses the shared GameControl and its static score and game-over state to finish a run at a
 * known point.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void PanelsOpenAndCloseAndQuitAsksFirst()
	{
		Menu();
		// Each triple holds the button that opens a panel, the panel it shows and its back button;
		// the short run after each click comes before the checks.
		foreach (string[] p in new[] { new[] { "Settings", "SettingsPanel", "SettingsBack" }, new[] { "Stats", "StatsPanel", "StatsBack" },
			new[] { "Store", "StorePanel", "StoreBack" }, new[] { "Help", "HelpPanel", "HelpBack" },
			new[] { "Objective", "ObjectivePanel", "ObjectiveBack" }, new[] { "Info", "InfoPanel", "InfoBack" } })
		{
			Play("click " + p[0], "run 0.1");
			Assert.True(Active(p[1]));
			Assert.False(Active("MainPanel"));
			Play("click " + p[2], "run 0.1");
			Assert.False(Active(p[1]));
			Assert.True(Active("MainPanel"));
		}

		// Quit only opens a confirmation panel, and QuitNo goes back to MainPanel, so the game
		// ends only after QuitYes.
		Play("click Quit");
		Assert.True(Active("QuitPanel"));
		Play("click QuitNo");
		Assert.False(Active("QuitPanel"));
		Assert.True(Active("MainPanel"));
		Play("click Quit", "click QuitYes");
		Assert.True(Engine.Quitted);
		Assert.Contains("Application quit", Printed);
	}

	[Fact]
	public void PlayLiftsTheCameraShowsLoadingAndStartsTheGame()
	{
		Menu();
		// After 0.6 s the camera has its lift trigger and the loading objects show, and after 1.7
		// s more (2.3 s in all) MainGame is loaded.
		Play("click Play", "run 0.6");
		Assert.Contains("lift", Obj("Main Camera").GetComponent<Animator>().triggers);
		Assert.False(Active("MainPanel"));
		Assert.True(Active("StartFloor"));
		Assert.True(Active("LoadText"));
		Play("run 1.7");
		Assert.Equal("MainGame", Engine.SceneName);
	}

	[Fact]
	public void WhatsNewShowsOnTheFirstLaunchAndTheRatePanelEveryTenthUntilNever()
	{
		// The first launch shows WhatsNewPanel.
		Load("MainMenu");
		Play("run 0.1");
		Assert.True(Active("WhatsNewPanel"));
		// Launches 2 to 9 show neither panel, and the tenth launch below shows RatePanel.
		for (int launch = 2; launch <= 9; launch++)
		{
			Engine.Load("MainMenu");
			Play("run 0.1");
			Assert.False(Active("WhatsNewPanel"));
			Assert.False(Active("RatePanel"));
		}
		Engine.Load("MainMenu");
		Play("run 0.1");
		Assert.True(Active("RatePanel"));
		Play("click RateYes");
		Assert.Contains("Opened URL: https://play.google.com/store/apps/details?id=com.example.balloball", Printed);
		Assert.True(Active("MainPanel"));

		// Ten more launches make RatePanel come back on the twentieth; RateNever then hides it for
		// the ten launches after that.
		for (int launch = 1; launch <= 10; launch++)
		{
			Engine.Load("MainMenu");
			Play("run 0.1");
		}
		Play("click RateNever");
		Assert.False(Active("RatePanel"));
		for (int launch = 1; launch <= 10; launch++)
		{
			Engine.Load("MainMenu");
			Play("run 0.1");
			Assert.False(Active("RatePanel"));
		}
	}

	/// <summary>Ends a main-game run by emptying the energy with red tiles.</summary>
	static int EndRun(int redTiles)
	{
		// Each RedLandDamage call lowers energy, and ten or twelve calls empty it; the short run
		// lets the game register game over before the score is read.
		GameControl control = Find<GameControl>();
		for (int i = 0; i < redTiles; i++)
			control.RedLandDamage();
		Commands.Execute("run 0.1");
		Assert.True(GameControl.gameOver);
		return GameControl.getScore();
	}

	[Fact]
	public void StatsAddUpFinishedRunsAndReset()
	{
		Load("MainGame");
		Play("run 1");
		GameControl control = Find<GameControl>();
		// Taking cube damage while fireBoosting is set counts as the one dash that StatDashes
		// later shows.
		control.fireBoosting = true;
		control.CubeDamage();
		control.fireBoosting = false;
		int first = EndRun(10);
		// After 2.5 s the Restart button can be clicked, and 2 s later the second run is live.
		Play("run 2.5", "click Restart", "run 2");
		int second = EndRun(12);

		Engine.Load("MainMenu");
		// WhatsNewBack closes the panel shown on the first menu launch of this test.
		Play("run 0.1", "click WhatsNewBack");
		Assert.Equal(System.Math.Max(first, second).ToString(), Text("HighScore"));
		Play("click Stats", "run 0.6");
		Assert.Equal("2", Text("StatGames"));
		Assert.Equal((first + second).ToString(), Text("StatTotalScore"));
		// The average uses integer division, so scores of 15 and 20 would show 17.
		Assert.Equal(((first + second) / 2).ToString(), Text("StatAverageScore"));
		Assert.Equal("22", Text("StatRedTiles"));
		// A stat with a count of zero shows "-", as every stat does after ResetStats.
		Assert.Equal("-", Text("StatPits"));
		Assert.Equal("1", Text("StatDashes"));

		Play("click ResetStats", "run 0.6");
		Assert.Equal("-", Text("StatGames"));
		Assert.Equal("-", Text("StatHighScore"));
		Assert.Equal("-", Text("StatRedTiles"));
	}

	[Fact]
	public void MissionsShowTheStoredStepsAndTheProfileItsXP()
	{
		Load("Title");
		Prefs prefs = Find<Prefs>();
		// These two stored values add up to 130 XP, which gives rank Skilled, level 3 and a next
		// threshold of 180.
		prefs.setInt("ObjSetA", 8);
		prefs.setInt("ObjSetB", 7);
		Engine.Load("MainMenu");
		Play("run 0.1", "click WhatsNewBack", "click Objective", "run 1.2");
		Assert.Equal("130", MissionInit.myXP.ToString());
		Assert.Equal("Skilled", Text("Rank"));
		Assert.Equal("3", Text("Level"));
		Assert.Equal("130/180", Text("XP"));

		// Rows are named by mission number: finished ones show Passed, unfinished ones
		// NotCompleted, and row 48 shows only its text.
		Transform rows = Obj("Missions").transform;
		Assert.True(rows.Find("18/Panel/Passed").gameObject.activeInHierarchy);
		Assert.True(rows.Find("1/Panel/Passed").gameObject.activeInHierarchy);
		Assert.True(rows.Find("42/Panel/NotCompleted").gameObject.activeInHierarchy);
		Assert.False(rows.Find("42/Panel/Passed").gameObject.activeInHierarchy);
		Assert.True(rows.Find("48/Text").gameObject.activeInHierarchy);
		Assert.False(rows.Find("48/Panel").gameObject.activeInHierarchy);
		Assert.True(rows.Find("2/Panel/NotCompleted").gameObject.activeInHierarchy);
	}

	[Fact]
	public void TheTopRankShowsItsOwnThreshold()
	{
		Load("Title");
		// At the top rank the XP label shows that rank's own threshold on both sides.
		Find<Prefs>().setInt("ObjSetC", 31);
		Engine.Load("MainMenu");
		Play("run 0.1", "click WhatsNewBack", "click Objective", "run 0.1");
		Assert.Equal("Game Champion", Text("Rank"));
		Assert.Equal("300/300", Text("XP"));
	}
}
