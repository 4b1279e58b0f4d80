using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
	/// <summary>
	/// Interface that provides a way for developers to get callbacks for events coming from banner native client.
	/// </summary>
	internal interface IBannerClient
	{
		/// <summary>
		/// Event fires when an ad is received successfully and becomes visible.
		/// </summary>
		event EventHandler<EventArgs> OnAdLoaded;

		/// <summary>
		/// Event fires when an ad fails to load.
		/// </summary>
		event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

		/// <summary>
		/// Event fires when an ad renders as the result of a user action.
		/// </summary>
		event EventHandler<EventArgs> OnAdOpening;

		/// <summary>
		/// Event fires when an ad finishes rendering as the result of a user action and returns to an app banner.
		/// </summary>
		event EventHandler<EventArgs> OnAdClosed;

		/// <summary>
		/// Event fires when an ad action opens a separate application.
		/// </summary>
		event EventHandler<EventArgs> OnAdLeavingApplication;

		/// <summary>
		/// Creates a BannerView and sets the ad network that will be responsible for ads.
		/// </summary>
		/// <param name="adUnitId">The ad network ID from the admob front-end.</param>
		/// <param name="adSize">The size of the advertisment that you want to show.</param>
		/// <param name="position">The position of the banner on the screen.</param>
		void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

		/// <summary>
		/// Contacts the ad networks for the ad to be shown in the banner. 
		/// The developer information is sent to the networks for calculating
		/// the CPM rates for the developer.
		/// </summary>
		/// <param name="request">The request to AdMob.</param>
		void LoadAd(AdRequest request);

		/// <summary>
		/// Shows the banner on the screen.
		/// </summary>
		void ShowBannerView();

		/// <summary>
		/// Hides the banner from the screen.
		/// </summary>
		void HideBannerView();

		/// <summary>
		/// Destroys the banner.
		/// </summary>
		void DestroyBannerView();

	}
}
