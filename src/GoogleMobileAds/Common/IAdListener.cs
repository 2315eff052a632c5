namespace GoogleMobileAds.Common
{
    internal interface IAdListener
    {
        // Method to be invoked when an ad has successfully loaded.
        void FireAdLoaded();

        // Method to be invoked when an ad has failed to load.
        void FireAdFailedToLoad(string message);

        // Method to be invoked just before the app is covered by the the ad.
        void FireAdOpened();

        /// <summary>
        /// Method to be invoked as the ad begins to close, before FireAdClosed.
        /// </summary>
        void FireAdClosing();

        void FireAdClosed();

        // Method to be invoked just as a user leaves the app (e.g. to go to the browser) as a
        // result of clicking on the ad.
        void FireAdLeftApplication();
    }
}
