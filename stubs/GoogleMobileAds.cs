// Plain local stand-in for the Google Mobile Ads plugin for Unity (GoogleMobileAds.Api), written
// from the game's callers. No ad is fetched; a loaded interstitial's Show prints that it was shown.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}

	public class InterstitialAd
	{
		bool loaded;

		public InterstitialAd(string adUnitId)
		{
		}

		public void LoadAd(AdRequest request)
		{
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void Destroy()
		{
			loaded = false;
		}

		public void Show()
		{
			if (loaded)
				Console.WriteLine("Interstitial ad shown");
		}
	}
}
