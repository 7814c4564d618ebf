/*
 * Keeps one persistent ad object that loads a top banner and an interstitial on start, building
 * each request with the same keyword, targeting and child-directed tag; other code reaches it
 * through Instance, calls ShowInterstitial, then RequestInterstitial to load the next ad.
 */
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using System;

public class AdMob: MonoBehaviour
{
    public static AdMob Instance = null;
    BannerView bannerView;
    InterstitialAd interstitial;

    /// <summary>
    /// The first instance becomes Instance; a later duplicate destroys its own game object.
    /// </summary>
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    void Start()
    {
        RequestBanner();
        RequestInterstitial();
    }

    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
            .AddKeyword("game")
            .SetGender(Gender.Male)
            .SetBirthday(new DateTime(2010, 1, 1))
            .TagForChildDirectedTreatment(true)
            .Build();
    }

    private void RequestBanner()
    {
        string adUnitId = "ca-app-pub-0000000000000000/BANNER_AD_UNIT_ID";
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Top);
        bannerView.LoadAd(CreateAdRequest());
    }

    public void RequestInterstitial()
    {
        string adUnitId = "ca-app-pub-0000000000000000/INTERSTITIAL_AD_UNIT_ID";
        // Destroys the previous interstitial before replacing it, so this can be called again
        // after showing one.
        if (interstitial != null) interstitial.Destroy();
        interstitial = new InterstitialAd(adUnitId);
        interstitial.LoadAd(CreateAdRequest());
    }

    public void ShowInterstitial()
    {
        // Does nothing when the ad has not finished loading.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
}
