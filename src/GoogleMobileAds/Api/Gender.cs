namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The numeric values 0, 1 and 2 are part of the public API and should stay fixed.
    /// </summary>
    public enum Gender
    {
        Unknown = 0, // Unknown gender
        Male = 1,    // Male gender
        Female = 2,  // Female gender
    }
}
