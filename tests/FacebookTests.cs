/*
 * Runs the main menu's Facebook panel through the host's commands: login, score submission, the
 * leaderboard row, sharing, logout and closing with Escape. OpenPanel stores a high score through
 * Prefs in the Title scene before MainMenu is loaded, then closes the what's-new panel and opens
 * the Facebook panel.
 */
using System;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class FacebookTests : GameTest
{
	void OpenPanel(string highScore)
	{
		Load("Title");
		Find<Prefs>().SetString("_HS", highScore);
		Engine.Load("MainMenu");
		Play("run 0.1", "click WhatsNewBack", "click Facebook");
	}

	[Fact]
	public void LoginSubmitLeaderboardShareAndLogout()
	{
		OpenPanel("793");
		Assert.True(Active("FBPanel"));
		Assert.True(Active("LoggedIn"));
		// The logged-in profile name is expected to be the current system user's name.
		Assert.Equal(Environment.UserName, Text("ProfileName"));

		Play("click SubmitScore");
		Assert.Equal("Score Submitted", Text("Message"));
		Play("click Leaderboard");
		Transform row = Obj("ScoreScrollPanel").transform.GetChild(0);
		Assert.Equal("793", row.Find("SScore").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("0\nXP", row.Find("SXP").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("1", row.Find("SNo").GetComponent<UnityEngine.UI.Text>().text);
		Assert.NotNull(row.Find("SPhoto").GetComponent<UnityEngine.UI.Image>().sprite);

		// Sharing is checked only through the Java bridge's printed output: the chooser title, the
		// intent's action and type, and a file Uri given as EXTRA_STREAM.
		Play("click Share", "run 0.1");
		Assert.Contains("Activity started: Share Via: action=android.content.Intent.ACTION_SEND, type=image/*", Printed);
		Assert.Contains("android.content.Intent.EXTRA_STREAM=android.net.Uri(file://", Printed);

		Play("click ShareToFeed", "click Logout");
		Assert.Equal("logging out...", Text("Message"));
		Assert.True(Active("FBPanel"));
		// After 0.1 s the feed share's result replaces the logout message, and the panel closes
		// within the following 1.1 s.
		Play("run 0.1");
		Assert.Equal("Sharing completed", Text("Message"));
		Play("run 1.1");
		Assert.False(Active("FBPanel"));
		Assert.True(Active("MainPanel"));
		Assert.True(Active("LoggedOut"));
		Assert.False(FB.IsLoggedIn);

		Play("click Facebook", "key Escape", "run 0.1");
		Assert.False(Active("FBPanel"));
		Assert.True(Active("MainPanel"));
	}

	[Fact]
	public void TheScoreCarriesTheXPInItsLastThreeDigits()
	{
		MissionInit.myXP = 0;
		OpenPanel("42");
		// XP changes between opening the panel and submitting, so the row must show the XP at
		// submit time, 70, beside the unchanged score 42.
		MissionInit.myXP = 70;
		Play("click SubmitScore", "click Leaderboard");
		Transform row = Obj("ScoreScrollPanel").transform.GetChild(0);
		Assert.Equal("42", row.Find("SScore").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("70\nXP", row.Find("SXP").GetComponent<UnityEngine.UI.Text>().text);
		Assert.Equal("Trained", row.Find("SProfile").GetComponent<UnityEngine.UI.Text>().text);
	}

	[Fact]
	public void AGraphErrorShowsAFailureAndNoRows()
	{
		// With a high score of "-" and a logout after the panel is open, the leaderboard request
		// is expected to fail.
		OpenPanel("-");
		FB.LogOut();
		Play("click Leaderboard");
		Assert.Equal("Failed to get leaderboards!", Text("Message"));
		Assert.Equal(0, Obj("ScoreScrollPanel").transform.childCount);
	}
}
