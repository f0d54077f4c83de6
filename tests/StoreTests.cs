/*
 * Checks the store and interstitial ads: buying is refused, a granted super power switches the
 * store to its owned state and raises starting energy, and ads show on some panel closes and after
 * game over unless power mode is on.
 */
using Soomla.Store;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	[Fact]
	public void APurchaseStaysUnboughtAndAnOwnedSuperPowerTurnsPowerModeOn()
	{
		Menu();
		Play("click Store", "run 0.1");
		Assert.True(Active("Buy"));
		Assert.False(Active("SuperPowerOwned"));
		// The unpaid purchase is refused, so Buy stays visible and power mode stays off.
		Play("click Buy", "run 1.1");
		Assert.Contains("Purchase refused (unpaid): super_power_id", Printed);
		Assert.True(Active("Buy"));
		Assert.False(Find<StartControl>().power);

		// Granting the item directly makes the store show SuperPowerOwned within 1.1 s.
		StoreInventory.GiveItem("super_power_id", 1);
		Play("run 1.1");
		Assert.False(Active("Buy"));
		Assert.True(Active("SuperPowerOwned"));

		Engine.Load("MainGame");
		Play("run 0.1");
		Assert.True(Find<GameControl>().power);
		// In power mode the main game starts with 550 energy.
		Assert.Equal(550f, Energy, 0);
	}

	[Fact]
	public void AnAdIsShownWhenAPanelClosesAndAfterGameOver()
	{
		Menu();
		// Closing Help shows no ad, while closing Stats does.
		Play("click Help", "run 0.1", "click HelpBack", "run 0.1");
		Assert.DoesNotContain("Interstitial ad shown", Printed);
		Play("click Stats", "run 0.1", "click StatsBack", "run 0.1");
		Assert.Contains("Interstitial ad shown", Printed);

		Engine.Load("MainGame");
		Play("run 0.5");
		// gameOver is static, so it is cleared before EndGame is called.
		GameControl.gameOver = false;
		Find<GameControl>().EndGame();
		// Splitting on the message gives one more piece than the number of ads shown, so one extra
		// ad raises the count by exactly one.
		int shown = Printed.Split("Interstitial ad shown").Length;
		Play("run 2.3");
		Assert.Equal(shown + 1, Printed.Split("Interstitial ad shown").Length);
	}

	[Fact]
	public void PowerModeShowsNoAds()
	{
		// The item is granted before the menu loads, so the same panel closes and game-over path
		// as above show no ad.
		StoreInventory.GiveItem("super_power_id", 1);
		Menu();
		Play("click Store", "run 0.1", "click StoreBack", "run 0.1", "click Stats", "run 0.1", "click StatsBack", "run 0.1");
		Engine.Load("MainGame");
		Play("run 0.5");
		Find<GameControl>().EndGame();
		Play("run 2.3");
		Assert.DoesNotContain("Interstitial ad shown", Printed);
	}
}
