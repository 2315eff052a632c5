namespace GoogleMobileAds.Api
{
    using UnityEngine;

    // Represents the position where a banner ad will be located in your app.
    public enum AdPosition
    {
        /// <summary>
        /// Places the banner at the top of the screen; the value 0 must stay matched to Bottom's
        /// value 1.
        /// </summary>
        Top = 0,    // Positions the ad at the top of the screen.
        Bottom = 1, // Positions the ad at the bottom of the screen.
    }
}
