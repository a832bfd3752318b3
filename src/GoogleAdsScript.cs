/*
 * Shows a banner ad at the bottom of the screen through the Google Mobile Ads API and reports ad
 * events to the game controller's debug output. Start caches the controller and requests a banner.
 * Update requests again only while bannerView is still null, at most once per tryRate seconds.
 * RequestBanner creates the BannerView, hooks every ad event and loads a default request. Apart
 * from load failures, the handlers log only when debugging is on. BannerHide and BannerShow act on
 * the banner that RequestBanner created.
 */
using System;

using UnityEngine;
using GoogleMobileAds.Api;

public class GoogleAdsScript : MonoBehaviour {
	
	//http://developers.google.com/admob/unity/banner
	
	private BannerView bannerView;
	/// <summary>
	/// Time.time after which Update may make another request.
	/// </summary>
	private float nextTry;
	/// <summary>
	/// Seconds between request attempts.
	/// </summary>
	private float tryRate;
	private GameObject gameController;
	public bool debugging;
	
	void Start () {
		gameController = GameObject.Find("[GameController]");
		tryRate = 5f;
		// Set to the current time so a retry is allowed on the first frame that needs one.
		nextTry = Time.time;
		if(bannerView==null){
			RequestBanner();
			if(debugging){gameController.GetComponent<GameControllerScript>().PrintDebug("Requesting banner");}
		}
	}
	
	void Update () {
		// RequestBanner assigns bannerView immediately, so this holds only while no BannerView
		// object exists, not while an ad is failing to load.
		if(bannerView==null && Time.time>nextTry){
			RequestBanner();
			// For example, an attempt at Time.time 12 blocks the next one until after 17.
			nextTry = Time.time+tryRate;
		}
	}
	
	public void BannerHide(){
		// Needs bannerView to be set, which only RequestBanner does.
		bannerView.Hide();
		if(debugging){gameController.GetComponent<GameControllerScript>().PrintDebug("Hiding banner");}
	}
	public void BannerShow(){
		bannerView.Show();
		if(debugging){gameController.GetComponent<GameControllerScript>().PrintDebug("Showing banner");}
	}
	
	private void RequestBanner()
    {
		string adUnitId = "YOUR_AD_UNIT_ID";
	
		// Create a 320x50 banner at the bottom of the screen.
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
		
		// Register for ad events.
        bannerView.AdLoaded += HandleAdLoaded;
        // Handlers are attached before LoadAd so they are in place for whatever the load raises.
        bannerView.AdFailedToLoad += HandleAdFailedToLoad;
        bannerView.AdOpened += HandleAdOpened;
        bannerView.AdClosing += HandleAdClosing;
        bannerView.AdClosed += HandleAdClosed;
        bannerView.AdLeftApplication += HandleAdLeftApplication;

        // Load a banner ad.
        bannerView.LoadAd(createAdRequest());
    }
	
    // Returns a default ad request.
    private AdRequest createAdRequest() {
		// A builder with no options set, so the request carries no targeting.
		return new AdRequest.Builder().Build();
    }
	
    public void HandleAdLoaded(object sender, EventArgs args){
        if(debugging){
	    	print("HandleAdLoaded event received.");
			gameController.GetComponent<GameControllerScript>().PrintDebug("HandleAdLoaded event received.");
		}
	}

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args){
		// Load failures are logged even when debugging is off, with the SDK's message.
		print("HandleFailedToReceiveAd event received with message: " + args.Message);
		gameController.GetComponent<GameControllerScript>().PrintDebug("HandleFailedToReceiveAd event received with message: " + args.Message);
	}

    public void HandleAdOpened(object sender, EventArgs args){
		if(debugging){
	    	print("HandleAdOpened event received");
			gameController.GetComponent<GameControllerScript>().PrintDebug("HandleAdOpened event received");
		}
	}
	
    /// <summary>
    /// The only handler not declared public.
    /// </summary>
    void HandleAdClosing(object sender, EventArgs args){
		if(debugging){
	    	print("HandleAdClosing event received");
			gameController.GetComponent<GameControllerScript>().PrintDebug("HandleAdClosing event received");
		}
	}

    public void HandleAdClosed(object sender, EventArgs args){
		if(debugging){
	    	print("HandleAdClosed event received");
			gameController.GetComponent<GameControllerScript>().PrintDebug("HandleAdClosed event received");
		}
	}

    public void HandleAdLeftApplication(object sender, EventArgs args){
		if(debugging){
	    	print("HandleAdLeftApplication event received");
			gameController.GetComponent<GameControllerScript>().PrintDebug("HandleAdLeftApplication event received");
		}
	}
}
