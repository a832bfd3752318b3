// Replacement of the Google Mobile Ads plug-in's API, written from GoogleAdsScript's calls: an ad request, which carries no options here.
namespace GoogleMobileAds.Api
{
	public class AdRequest {

		private AdRequest(){}

		public class Builder {
			public AdRequest Build(){
				return new AdRequest();
			}
		}
	}
}
