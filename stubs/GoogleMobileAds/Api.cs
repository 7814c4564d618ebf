// Stand-in for the mobile ad service (GoogleMobileAds.Api). No network: an ad loads at once, and
// showing one prints that it shows.
using System;

namespace GoogleMobileAds.Api
{
    public enum Gender { Male }

    public enum AdPosition { Top }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public Builder AddKeyword(string keyword) => this;

            public Builder SetGender(Gender gender) => this;

            public Builder SetBirthday(DateTime birthday) => this;

            public Builder TagForChildDirectedTreatment(bool tag) => this;

            public AdRequest Build() => new AdRequest();
        }
    }

    public class BannerView
    {
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize size, AdPosition position) => this.position = position;

        public void LoadAd(AdRequest request) => Console.WriteLine($"ad: banner shows at the {position}");
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        /// <summary>
        /// Counts as loaded at once; the real InterstitialAd requests over the network and IsLoaded
        /// stays false until that load finishes.
        /// </summary>
        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            Console.WriteLine("ad: interstitial shows");
        }

        public void Destroy() => loaded = false;
    }
}
