// Stand-in for the mobile ads SDK (not the real service): no ad is fetched or drawn; each change prints one line.
using System;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
	}

	public class BannerView
	{
		readonly AdPosition position;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { this.position = position; }

		public void LoadAd(AdRequest request) { Console.WriteLine("ads: banner loaded at " + position); }
		public void Destroy() { Console.WriteLine("ads: banner destroyed"); }
	}

	public class InterstitialAd
	{
		bool loaded;

		public event EventHandler<EventArgs> OnAdClosed;

		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Console.WriteLine("ads: interstitial loaded");
		}

		public bool IsLoaded() => loaded;

		/// <summary>
		/// Standing in for the user who dismisses it, the ad closes as soon as it shows.
		/// </summary>
		public void Show()
		{
			Console.WriteLine("ads: interstitial shown");
			Console.WriteLine("ads: interstitial closed");
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy()
		{
			loaded = false;
			Console.WriteLine("ads: interstitial destroyed");
		}
	}
}
