/*
 * On Start, this shows an AdMob banner at the bottom of the screen, loads an AdMob interstitial
 * and rewarded video, and initializes Unity Ads. The interstitial and rewarded ad sit in static
 * fields so GameOver and Rewardvideoshow can be called without an instance. Both of those
 * dereference the fields, so Start must have run first. GameOver falls back to a Unity Ads video,
 * and Rewardvideoshow falls back to GameOver.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public sealed class MonoPInvokeCallbackAttribute : System.Attribute
{
    public MonoPInvokeCallbackAttribute(System.Type type) { }
}

public class Loadads : MonoBehaviour {
    public static RewardBasedVideoAd mRewardedVideoAd;

    public static InterstitialAd interstitial;

    BannerView banner;

    // Use this for initialization
    void Start () {
        RequestBanner();
        RequestInterstitial();
       Rewardvideoload(); 
        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    // The banner of this scene goes with it, so a reload doesn't stack a second one on screen.
    void OnDestroy () {
        banner.Destroy();
    }
/// <summary>
/// The banner is kept in a field so OnDestroy can remove it.
/// </summary>
void RequestBanner(){
    string unit = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
    banner = new BannerView(unit, AdSize.Banner, AdPosition.Bottom);
    AdRequest request = new AdRequest.Builder().Build();
    banner.LoadAd(request);}
 public static void RequestInterstitial()
  {
     string unit = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
                interstitial = new InterstitialAd(unit);
                AdRequest request = new AdRequest.Builder().Build();
                interstitial.LoadAd(request);
    }
    public static void GameOver()
    {      
        // If the interstitial isn't ready, a new load starts for the next call. A Unity Ads video
        // plays only if one is ready; otherwise nothing is shown.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            interstitial.LoadAd(new AdRequest.Builder().Build());
            if (Advertisement.IsReady())
            {
                Advertisement.Show();
            }
        }
       
    }

    public static void Rewardvideoload()
    {
        string unit = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";
        mRewardedVideoAd = RewardBasedVideoAd.Instance;

        // Load the rewarded video ad with the compatible ad builder.
        if (mRewardedVideoAd != null && !mRewardedVideoAd.IsLoaded())
        {
            AdRequest request = new AdRequest.Builder().Build();
            mRewardedVideoAd.LoadAd(request, unit);
        }
    }
    public static void Rewardvideoshow()
    {
        string unit = "YOUR_ADMOB_REWARDED_AD_UNIT_ID";

        if (mRewardedVideoAd.IsLoaded())
        {
            
            mRewardedVideoAd.Show();
            // A fresh request follows each show so the next call has an ad to play.
            AdRequest request = new AdRequest.Builder().Build();
            mRewardedVideoAd.LoadAd(request, unit);
        }
        else
        {

            // With no rewarded ad ready, one is requested and the player gets GameOver's ad
            // instead.
            AdRequest request = new AdRequest.Builder().Build();
            mRewardedVideoAd.LoadAd(request, unit);
            GameOver();
        }
    }
}
