namespace GoogleMobileAds.Common
{
    /// <summary>
    /// One call per ad event. Only the failure event carries data, which is its error message.
    /// </summary>
    internal interface IAdListener
    {
        // Invoked when AdMob receives an ad.
        void FireAdLoaded();

        // Invoked when AdMob encounters an error.
        void FireAdFailedToLoad(string message);

        // Invoked when an ad opened an overlay that covers the screen.
        void FireAdOpened();

        // Invoked before the ad completely covers the screen.
        void FireAdClosing();

        // Invoked when the ad is closed.
        void FireAdClosed();

        // Invoked when the user exited the app.
        void FireAdLeftApplication();
    }
}
