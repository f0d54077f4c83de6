/*
 * Plays the MainGame scene through the host's commands and through direct calls on its
 * GameControl, checking steering, jumps, boosts, energy changes by hit kind, the fire boost and
 * its meter, pausing, game over, difficulty and speed tiers, and the track. Tests that call damage
 * or gain methods directly first freeze the ball. Each test sets the energy by writing the energy
 * bar's height, which is also where Energy reads it.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainGameTests : GameTest
{
	/// <summary>
	/// Looked up on each use, so after Restart it gives the reloaded scene's GameControl.
	/// </summary>
	static GameControl Control { get { return Find<GameControl>(); } }

	static void FreezeBall()
	{
		Obj("Player").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePosition;
	}

	static void SetEnergy(float energy)
	{
		// The energy is the bar's height; 23.5 is only its width.
		Control.energyBar.rectTransform.sizeDelta = new Vector2(23.5f, energy);
	}

	static GameObject Place(GameObject prefab, float y, float z)
	{
		return Object.Instantiate(prefab, new Vector3(Ball.x, y, z), Quaternion.identity);
	}

	[Fact]
	public void TheBallSteersJumpsAndBoosts()
	{
		Load("MainGame");
		Play("run 0.5");
		float x = Ball.x;
		Play("axis Horizontal 1", "run 0.3", "axis Horizontal 0");
		Assert.True(Ball.x > x + 1);

		float energy = Energy;
		Play("axis Vertical 1", "run 0.05", "axis Vertical 0");
		// One jump costs at least 7, JumpDamage's value in the table below, and the range allows
		// up to 0.9 more over the 0.05 s.
		Assert.InRange(Energy, energy - 7.9f, energy - 7f);
		Play("run 0.3");
		Assert.True(Ball.y > 1.5f);

		Play("key B", "run 1", "release B");
		Assert.True(GameControl.speedBonusScore > 2);
	}

	[Fact]
	public void OnThePhoneTiltSteersAndTouchesJumpAndBoost()
	{
		Load("MainGame");
		Play("platform Android", "run 0.5", "tilt 0.5", "run 0.3", "tilt 0");
		Assert.True(Ball.x > 1);
		// Screen.width is 480 here, so a touch at x 400 lies in the right part of the screen and
		// jumps, while one at x 100 holds the boost until released.
		Play("touch 400 100", "run 0.05", "untouch");
		Assert.Equal(1, GameControl.jumps);
		Play("touch 100 100", "run 0.1");
		Assert.True(Control.holdBoost);
		Play("untouch", "run 0.1");
		Assert.False(Control.holdBoost);
	}

	[Fact]
	public void TilesAndCubesChangeTheEnergyByKind()
	{
		Load("MainGame");
		Play("run 0.3");
		Place(Find<CreateBlueLand>().blueLand, 0.01f, 3);
		Place(Find<CreateRedLand>().redLand, 0.01f, 5);
		Place(Find<CreateECube>().eCubeSmall, 0.6f, 8);
		SetEnergy(300);
		Play("run 2");
		Assert.Equal(1, GameControl.blueLands);
		Assert.Equal(1, GameControl.redLands);
		Assert.Equal(1, GameControl.collisions);
		// Expected 300 + 40 for the blue tile - 50 for the red - 100 for the small cube = 190,
		// less up to 9 of other loss during the 2 s.
		Assert.InRange(Energy, 300 + 40 - 50 - 100 - 9, 300 + 40 - 50 - 100);
		Assert.True(Active("Explosion(Clone)"));
	}

	[Fact]
	public void PauseResumeRestartAndMainMenu()
	{
		Load("MainGame");
		Play("run 0.5", "key Escape", "run 0.1", "release Escape");
		Assert.True(Active("PausePanel"));
		Assert.Equal(0f, Time.timeScale);
		string score = Text("ScoreText");
		Play("run 1");
		Assert.Equal(score, Text("ScoreText"));
		Play("click Resume", "run 0.1");
		Assert.False(Active("PausePanel"));
		Assert.True(Active("Pause"));
		Assert.Equal(1f, Time.timeScale);

		Play("suspend");
		Assert.True(Active("PausePanel"));
		Play("click Restart", "run 0.1");
		// Splitting on the scene-load line gives 3 parts only when MainGame was loaded twice: once
		// at start and once by Restart.
		Assert.Equal(3, Printed.Split("Scene loaded: MainGame").Length);
		Assert.Equal(1f, Time.timeScale);
		Play("click Pause", "click MainMenu", "run 0.1");
		Assert.Equal("MainMenu", Engine.SceneName);
	}

	[Fact]
	public void TheGameEndsOnEmptyEnergyOrAFallAndTheScoreCanBeShared()
	{
		Load("MainGame");
		Play("run 0.5");
		// Ten red-tile hits take 500, more than the 456.73 top checked in the theory below, so the
		// energy empties whatever it was.
		for (int i = 0; i < 10; i++)
			Control.RedLandDamage();
		Play("run 0.3");
		Assert.True(Active("GameOverPanel"));
		Assert.False(Active("Pause"));
		Assert.Equal(1, Find<Prefs>().GetInt("_TGames", -1));
		Play("click Share", "run 0.1");
		Assert.Contains("Activity started: Share Via: action=android.content.Intent.ACTION_SEND, type=image/*, extras={android.content.Intent.EXTRA_SUBJECT=Ball O Ball, android.content.Intent.EXTRA_TEXT=My Score, android.content.Intent.EXTRA_STREAM", Printed);

		Play("click Restart", "run 0.3");
		Assert.False(GameControl.gameOver);
		float bombZ = Ball.z + 2;
		GameObject bomb = Place(Find<CreateECube>().eCubeBomb, 0.6f, bombZ);
		Play("run 1");
		Assert.DoesNotContain(bomb, Engine.Objects);
		Assert.True(Ball.z > bombZ);
		// A pit 1.5 ahead of the moving ball must end the game by a fall, with the energy shown as
		// 0.
		Place(Find<CreatePits>().pit, 0.01f, Ball.z + 1.5f);
		Play("run 3");
		Assert.True(GameControl.fellDown);
		Assert.Equal(1, GameControl.pits);
		Assert.Equal(0f, Energy);
		Assert.True(Active("GameOverPanel"));
	}

	[Fact]
	public void AFullFireBoostGivesImmunityAndDashPointsForAWhile()
	{
		Load("MainGame");
		Play("run 0.5");
		FreezeBall();
		Play("click FireBoost");
		// With an empty meter the click starts nothing; the 25 blue-tile gains then let it start.
		Assert.False(Control.fireBoosting);
		for (int i = 0; i < 25; i++)
			Control.BlueLandGain();
		Play("click FireBoost", "run 0.1");
		Assert.True(Control.fireBoosting);
		Assert.True(Active("Fireball"));

		float energy = Energy;
		Control.RedLandDamage();
		Control.CubeDamage();
		// While boosting, red-tile and cube hits leave the energy unchanged, and the dash shown is
		// +25.
		Assert.Equal(energy, Energy);
		Assert.Equal("+25", Text("DashPoint"));
		Assert.Equal(1, GameControl.dashes);

		Play("run 12.6");
		Assert.False(Control.fireBoosting);
		Assert.False(Active("Fireball"));
		Assert.False(Obj("FireBoost").GetComponent<Button>().interactable);
	}

	[Fact]
	public void TheBoostMeterFillsWithBlueTilesLosesOnHitsUntilFullAndDrainsWhileBoosting()
	{
		Load("MainGame");
		Play("run 0.5");
		FreezeBall();
		Image meter = Obj("FireBoost").GetComponent<Image>();
		for (int i = 0; i < 5; i++)
			Control.BlueLandGain();
		Control.RedLandDamage();
		Assert.Equal(0.15f, meter.fillAmount, 3);
		for (int i = 0; i < 30; i++)
			Control.BlueLandGain();
		Control.BulletDamage();
		// Once the 35 gains fill the meter, a bullet hit no longer lowers it, unlike the red hit
		// after 5 gains that left 0.15.
		Assert.Equal(1f, meter.fillAmount);
		Play("click FireBoost", "run 2.55");
		// 2.55 s of boosting drains the full meter to between 0.76 and 0.81.
		Assert.InRange(meter.fillAmount, 0.76f, 0.81f);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void EachDamageAndGainByKindWithAndWithoutPowerAndNoneDuringABoost(bool power)
	{
		Load("Title");
		if (power)
			Find<Prefs>().SetString("SuperPower", "PoonduGAAndU");
		Engine.Load("MainGame");
		Play("run 0.1");
		FreezeBall();
		GameControl c = Control;
		Assert.Equal(power, c.power);
		var hits = new (System.Action hit, float normal, float soft)[] {
			(c.RedLandDamage, 50, 45), (c.BombDamage, 150, 135), (c.CubeDamage, 100, 90), (c.CubeGunDamage, 125, 112),
			(c.BulletDamage, 90, 80), (c.FireMissileDamage, 150, 135), (c.EnergyDrop, 250, 225), (c.JumpDamage, 7, 0),
			(c.BlueLandGain, -40, -40), (c.EnergyBoost, -250, -250) };
		foreach (var h in hits)
		{
			// Gains start at 150 and damage at 300, so neither the cap nor zero cuts the change:
			// RedLandDamage from 300 gives 250, or 255 with the super power.
			float start = h.normal < 0 ? 150 : 300;
			SetEnergy(start);
			h.hit();
			Assert.Equal(start - (power ? h.soft : h.normal), Energy, 2);
		}
		float top = power ? 550 : 456.73f;
		// Starting 10 below the cap, a gain of 40 must stop exactly at the cap: 456.73 normally,
		// 550 with the super power.
		SetEnergy(top - 10);
		c.BlueLandGain();
		Assert.Equal(top, Energy, 2);

		c.fireBoosting = true;
		foreach (var h in hits)
		{
			SetEnergy(300);
			h.hit();
			Assert.Equal(300, Energy, 2);
		}
		// With fireBoosting set, all ten hits leave the energy at 300, and the dash count reaches
		// 3.
		Assert.Equal(3, GameControl.dashes);
	}

	[Fact]
	public void DifficultyAndSpeedTiersFollowScoreAndSpeed()
	{
		Load("MainGame");
		Play("run 0.1");
		FreezeBall();
		BallMover mover = Find<BallMover>();
		Animator anim = Obj("Player").GetComponent<Animator>();
		Play("run 1");
		Assert.Equal(GameControl.Mode.easy, GameControl.mode);
		GameControl.addScore(3500);
		Play("run 1");
		Assert.Equal(GameControl.Mode.medium, GameControl.mode);

		// Each higher game speed is expected to move the player's animator speed one step up:
		// 1.25, 1.5, 1.75, then 2.
		mover.gameSpeed = 2190;
		Play("run 1.5");
		Assert.Equal(1.25f, anim.speed);
		mover.gameSpeed = 2995;
		Play("run 2.5");
		Assert.Equal(1.5f, anim.speed);
		mover.gameSpeed = 3695;
		Play("run 1.5");
		Assert.Equal(1.75f, anim.speed);
		mover.gameSpeed = 4495;
		Play("run 2.5");
		Assert.Equal(2f, anim.speed);

		GameControl.addScore(9000);
		Play("run 1");
		Assert.Equal(GameControl.Mode.hard, GameControl.mode);
		float bonus = GameControl.speedBonusScore;
		Play("key B", "run 1", "release B");
		// In hard mode one second of boost earns about 45 to 55 bonus points, against the more
		// than 2 asked for right after the start in the first test.
		Assert.InRange(GameControl.speedBonusScore - bonus, 45, 55);
	}

	[Fact]
	public void SpeedKeepsGrowingInHardModeUpTo4500()
	{
		Load("MainGame");
		Play("run 0.1");
		FreezeBall();
		GameControl.addScore(12000);
		Find<BallMover>().gameSpeed = 4400;
		Play("run 1.5");
		Assert.Equal(GameControl.Mode.hard, GameControl.mode);
		// Starting from 4400, 11 s in hard mode must bring the speed to at least 4500.
		Play("run 11");
		Assert.True(Find<BallMover>().gameSpeed >= 4500);
	}

	[Fact]
	public void TheTrackStaysAheadOldSegmentsGoAndTheViewFollows()
	{
		Load("MainGame");
		Play("run 1");
		var segments = Engine.Objects.Where(o => o.name == "Segment(Clone)").ToList();
		Assert.Equal(5, segments.Count);
		Assert.True(segments.Max(s => s.transform.position.z) > Ball.z + 120);
		Assert.Equal(-20f, Obj("CameraRig").transform.position.z - Ball.z, 1);
		Vector2 offset = Obj("Background").GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
		// The background's texture offset moves on both axes, with y at 11/12 of x.
		Assert.Equal(11f / 12f, offset.y / offset.x, 2);

		// A roller drops every 2 s, 200 ahead of the ball at height 29, and is gone 10 s later.
		GameObject roller = null;
		for (int i = 0; i < 150 && roller == null; i++)
		{
			// Polls every 0.02 s, for up to 3 s, until a roller shows up more than 199 ahead of
			// the ball.
			Play("run 0.02");
			roller = Engine.Objects.FirstOrDefault(o => o.name == "Roller(Clone)" && o.transform.position.z - Ball.z > 199);
		}
		Assert.NotNull(roller);
		Assert.Equal(200f, roller.transform.position.z - Ball.z, 0);
		Assert.Equal(29f, roller.transform.position.y);
		Play("run 9.9");
		Assert.Contains(roller, Engine.Objects);
		Play("run 0.2");
		Assert.DoesNotContain(roller, Engine.Objects);

		Play("run 30");
		Assert.DoesNotContain(segments[0], Engine.Objects);
	}
}
