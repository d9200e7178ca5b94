// Stand-in for the ads service, an outside part: prints what it would show.
using UnityEngine;

public class AdsManager
{
    public static AdsManager instance = new AdsManager();

    public void ShowInterstitialAd()
    {
        Debug.Log("Ad: interstitial");
    }

    public void RequestBanner()
    {
        Debug.Log("Ad: banner");
    }
}
