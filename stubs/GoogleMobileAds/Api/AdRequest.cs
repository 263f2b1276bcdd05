// Stand-in for the ad plugin's AdRequest, which is not in this project: a request with no
// targeting, as AdmobManager sends it.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }
}
