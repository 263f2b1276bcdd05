// Stand-in for the ad plugin's AdSize, which is not in this project: the banner client's interface
// names it and nothing calls its members.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
    }
}
