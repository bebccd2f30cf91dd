// Stand-in for the AdMob SDK (GoogleMobileAds.Api), an ad service, not the service: a load
// completes at once; Show prints and the ad is used up.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition
    {
        Top,
        Bottom
    }

    public class BannerView
    {
        readonly string unit;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            unit = adUnitId;
            this.position = position;
        }

        public void LoadAd(AdRequest request) => Console.WriteLine("[ad] banner " + unit + " at the " + position.ToString().ToLower());

        public void Destroy() => Console.WriteLine("[ad] banner " + unit + " removed");
    }

    public class InterstitialAd
    {
        readonly string unit;
        bool loaded;

        public InterstitialAd(string adUnitId) => unit = adUnitId;

        /// <summary>
        /// The request is ignored here, while the SDK sends it to the ad service and makes IsLoaded
        /// true only once the ad has arrived.
        /// </summary>
        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (loaded) Console.WriteLine("[ad] interstitial " + unit);
            loaded = false;
        }
    }

    public class RewardBasedVideoAd
    {
        string unit;

        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();

        public void LoadAd(AdRequest request, string adUnitId) => unit = adUnitId;

        public bool IsLoaded() => unit != null;

        public void Show()
        {
            if (unit != null) Console.WriteLine("[ad] rewarded video " + unit);
            unit = null;
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }
}
