// Replacement of the Google Mobile Ads plug-in's API, written from GoogleAdsScript's calls: the data of a failed load.
using System;

namespace GoogleMobileAds.Api
{
	public class AdFailedToLoadEventArgs : EventArgs {
		public string Message { get; set; }
	}
}
