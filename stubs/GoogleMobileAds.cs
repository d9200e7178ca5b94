// Stand-in for the ads package's namespace, an outside part: the scripts only name it.
namespace GoogleMobileAds
{
}
