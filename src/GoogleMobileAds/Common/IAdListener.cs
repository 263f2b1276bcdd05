namespace GoogleMobileAds.Common
{
    internal interface IAdListener
    {
        // Called when an ad is successfully received.
        void FireAdLoaded();

        // Called when an ad request failed.
        void FireAdFailedToLoad(string message);

        // Called when an ad is clicked.
        void FireAdOpened();

        // Called just before dismissing a full screen view.
        void FireAdClosing();

        // Called when the ad is closed.
        void FireAdClosed();

        // Called when the user is about to return to the application after
        // clicking on an ad.
        void FireAdLeftApplication();
    }
}
