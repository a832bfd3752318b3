// Plain stand-in for the ad network: there is no network; it keeps whether the banner is shown and answers a load from the ad unit id's form alone.
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	public class BannerClient : IGoogleMobileAdsBannerClient {

		/// <summary>
		/// The most recently created client, so the host can see the banner's state.
		/// </summary>
		public static BannerClient Last { get; private set; }

		private static readonly Regex adUnitIdForm = new Regex("^ca-app-pub-[0-9]+/[0-9]+$");

		private IAdListener listener;
		private string adUnitId;

		public bool IsShown { get; private set; }

		internal BannerClient(IAdListener listener){
			this.listener = listener;
			Last = this;
		}

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position){
			this.adUnitId = adUnitId;
			IsShown = true;
		}

		/// <summary>
		/// Answers at once: a well-formed AdMob ad unit id loads, anything else fails.
		/// </summary>
		public void LoadAd(AdRequest request){
			if(adUnitId!=null && adUnitIdForm.IsMatch(adUnitId)){
				listener.FireAdLoaded();
			} else {
				listener.FireAdFailedToLoad("Invalid ad unit id: " + adUnitId);
			}
		}

		public void ShowBannerView(){
			IsShown = true;
		}

		public void HideBannerView(){
			IsShown = false;
		}

		public void DestroyBannerView(){
			IsShown = false;
		}
	}
}
