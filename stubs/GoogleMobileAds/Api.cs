// Stand-in for the Google Mobile Ads SDK's types that the plug-in's interfaces name: ad services
// are not rebuilt here, and no member of these is called.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
    }

    public class AdRequest
    {
    }
}
