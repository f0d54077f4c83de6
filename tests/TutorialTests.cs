/*
 * Plays the tutorial through its controls part and its energy part, steering with axis commands
 * and checking result texts, energy, ball position and the stored completion flag.
 */
using UnityEngine;
using Xunit;

public class TutorialTests : GameTest
{
	[Fact]
	public void ControlsPartTeachesLeftRightAndJumpThenStartsTheEnergyPart()
	{
		Load("TutorialMode", false);
		Play("run 3");
		Assert.True(Active("Desc"));
		Play("run 1.1");
		Assert.Equal("Steer left", Text("Obj1"));
		Assert.True(Active("Obj1"));

		// Each control is held briefly and then released, and every step shows its own result
		// text.
		Play("axis Horizontal -1", "run 0.5", "axis Horizontal 0");
		Assert.Equal("Good!", Text("Result"));
		Play("run 1.6", "axis Horizontal 1", "run 1", "axis Horizontal 0");
		Assert.Equal("Well Done!", Text("Result"));
		Play("run 1.6", "axis Vertical 1", "run 0.6", "axis Vertical 0");
		Assert.Equal("You did it!", Text("Result"));
		Assert.False(Active("EnergyTutor"));

		Play("run 1.6");
		Assert.True(Active("EnergyTutor"));
		Assert.True(Active("EnergyBar"));
		Assert.False(Active("ControlsTutor"));
		// Energy has started to drain by the time of the check: it has dropped at least 7 below
		// 456.73 but has not gone under 440.
		Assert.InRange(Energy, 440f, 456.73f - 7f);
	}

	[Fact]
	public void EnergyPartRewardsBlueSendsBackFromRedAndEndsInTheMainMenu()
	{
		Load("TutorialMode", false);
		// Starts the energy part directly, skipping the controls part.
		Find<TutorialMaster>().TriggerEnergyTutor();
		Play("run 6.1");
		Assert.True(Active("BlueLand"));
		Assert.InRange(Ball.z, 2f, 2.5f);

		Play("run 1");
		Assert.Equal("Well done!", Text("Result"));
		float energy = Energy;
		Play("run 4.1");
		Assert.True(Active("RedLand"));
		Assert.False(Active("BlueLand"));
		// The red tile costs more than 50 energy and sends the ball back below z 10 without
		// success.
		Assert.True(Energy < energy - 50);
		Play("run 4.5");
		Assert.True(Ball.z < 10);
		Assert.NotEqual("Good job!", Text("Result"));

		// Steering right for 0.4 s completes the step that the red tile failed.
		Play("axis Horizontal 1", "run 0.4", "axis Horizontal 0", "run 6.5");
		Assert.Equal("Good job!", Text("Result"));
		Play("run 14");
		Assert.Equal("Tutorial completed", Text("Intro1"));
		Play("run 2.1");
		Assert.Equal("MainMenu", Engine.SceneName);
		// When the tutorial ends it stores "Done" under Tutor, and "No" is the default when the
		// value is unset.
		Assert.Equal("Done", Find<Prefs>().GetString("Tutor", "No"));
	}
}
