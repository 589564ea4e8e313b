// Stand-in for Google Mobile Ads' interstitial (GoogleMobileAds.Api.InterstitialAd): no ad ever loads
// by itself, so IsLoaded() is false and Show() shows nothing.
// Events fire only when a test calls the Fire* methods below (the test's entry): FireAdLoaded(),
// FireAdFailedToLoad(message), FireAdOpened(), FireAdClosing(), FireAdClosed(), FireAdLeftApplication().
// An ad counts as loaded only after a test fired FireAdLoaded(), until Show() uses it up.
using System;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		public event EventHandler<EventArgs> AdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;
		public event EventHandler<EventArgs> AdOpened;
		public event EventHandler<EventArgs> AdClosing;
		public event EventHandler<EventArgs> AdClosed;
		public event EventHandler<EventArgs> AdLeftApplication;

		private string adUnitId;
		private bool loaded;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		// The request goes nowhere: no ad comes back.
		public void LoadAd(AdRequest request)
		{
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		// Uses up the loaded ad; no event is raised here.
		public void Show()
		{
			loaded = false;
		}

		public void Destroy()
		{
			loaded = false;
		}

		// Test entries.
		public void FireAdLoaded()
		{
			loaded = true;
			if (AdLoaded != null) AdLoaded(this, EventArgs.Empty);
		}

		public void FireAdFailedToLoad(string message)
		{
			loaded = false;
			if (AdFailedToLoad != null) AdFailedToLoad(this, new AdFailedToLoadEventArgs { Message = message });
		}

		public void FireAdOpened()
		{
			if (AdOpened != null) AdOpened(this, EventArgs.Empty);
		}

		public void FireAdClosing()
		{
			if (AdClosing != null) AdClosing(this, EventArgs.Empty);
		}

		public void FireAdClosed()
		{
			if (AdClosed != null) AdClosed(this, EventArgs.Empty);
		}

		public void FireAdLeftApplication()
		{
			if (AdLeftApplication != null) AdLeftApplication(this, EventArgs.Empty);
		}
	}
}
