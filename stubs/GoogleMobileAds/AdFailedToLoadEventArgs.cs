// Stand-in for Google Mobile Ads' AdFailedToLoadEventArgs: the reason an ad request failed.
using System;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}
}
