using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// On the "Ads" object: the interstitial and the banner, through Unity Ads.
/// </summary>
public class adsJD : MonoBehaviour {
    public string interstitialPlacement = "video";
    public string bannerPlacement = "banner";

    public void requestInterstitialAd()
    {
        Advertisement.Load(interstitialPlacement);
    }

    public void showInterstitialAd()
    {
        Advertisement.Show(interstitialPlacement);
    }

    public void showBannerAd()
    {
        Advertisement.Banner.Show(bannerPlacement);
    }

    public void removeBanner()
    {
        Advertisement.Banner.Hide();
    }
}
