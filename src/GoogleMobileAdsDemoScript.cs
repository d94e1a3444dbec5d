/*
 * Drives Google Mobile Ads in three formats. A rewarded video shortens the current chest's timer,
 * an interstitial is shown automatically about every 200 to 299 seconds, and a banner sits at the
 * bottom of the screen. Initialize must run before RequestAll and TicSec, because it binds the
 * rewarded-video singleton and starts the first countdown. After a failure or close, the rewarded
 * and interstitial handlers load a new ad so one is ready for the next show. noads suppresses the
 * interstitial and banner but not the rewarded video.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GoogleMobileAdsDemoScript : MonoBehaviour
{

    private RewardBasedVideoAd rewardChestVideo;
    private InterstitialAd interstitial;
    private BannerView bannerView;
    /// <summary>
    /// Seconds until the next automatic interstitial; TicSec decrements it and redraws it from
    /// 200..299 after each attempt.
    /// </summary>
    private float timetoads;
    private float tic;
    public bool noads = false;
    /// <summary>
    /// Optional button for the rewarded video; TicSec makes it clickable only while an ad is
    /// loaded.
    /// </summary>
    public Button buttonchest;
    /// <summary>
    /// RewardBasedVideoAd.Instance is a shared singleton, so each call adds the whole set of
    /// handlers again; call this once.
    /// </summary>
    public void Initialize()
    {
        string appId = "YOUR_ADMOB_APP_ID";
      Debug.Log("INI FFFF");
        MobileAds.Initialize(appId);
        this.rewardChestVideo = RewardBasedVideoAd.Instance;
        // Called when an ad request has successfully loaded.
        rewardChestVideo.OnAdLoaded += HandleRewardChestVideoLoaded;
        // Called when an ad request failed to load.
        rewardChestVideo.OnAdFailedToLoad += HandleRewardChestVideoFailedToLoad;
        // Called when an ad is shown.
        rewardChestVideo.OnAdOpening += HandleRewardChestVideoOpened;
        // Called when the ad starts to play.
        rewardChestVideo.OnAdStarted += HandleRewardChestVideoStarted;
        // Called when the user should be rewarded for watching a video.
        rewardChestVideo.OnAdRewarded += HandleRewardChestVideoRewarded;
        // Called when the ad is closed.
        rewardChestVideo.OnAdClosed += HandleRewardChestVideoClosed;
        // Called when the ad click caused the user to leave the application.
        rewardChestVideo.OnAdLeavingApplication += HandleRewardChestVideoLeftApplication;
        tic = 1;
        timetoads = UnityEngine.Random.Range(200, 300);
    }

    public void RequestAll()
    {
        RequestRewardChestVideo();
        RequestInterstitial();
        RequestBanner();
    }
   

    /// <summary>
    /// Expected once per second. When the countdown expires it restarts even if no interstitial was
    /// loaded, so a missed show waits a full new cycle.
    /// </summary>
    public void TicSec()
    {
        if (!noads)
        {
            timetoads--;
            if (timetoads <= 0)
            {
                ShowVideo();
                timetoads = UnityEngine.Random.Range(200, 300);
            }
        }
        // Unity's bool conversion skips this when the reference is unset or destroyed.
        if (buttonchest)
        {
            buttonchest.interactable = rewardChestVideo.IsLoaded();
        }
    }

    public void ShowVideoNOReaward()
    {
        if (!noads)
            ShowVideo();
    }
    public void ShowBaner()
    {
        if (!noads)
            bannerView.Show();
    }

    // Returns an ad request.
    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
            .Build();
    }

    /// <summary>
    /// Destroys any earlier banner before creating a new one so only one exists. A failed banner
    /// load is only logged and not retried.
    /// </summary>
    private void RequestBanner()
    {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);

        // Called when an ad request has successfully loaded.
        bannerView.OnAdLoaded += HandleOnAdLoaded;
        // Called when an ad request failed to load.
        bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        // Called when an ad is clicked.
        bannerView.OnAdOpening += HandleOnAdOpened;
        // Called when the user returned from the app after an ad click.
        bannerView.OnAdClosed += HandleOnAdClosed;
        // Called when the ad click caused the user to leave the application.
        bannerView.OnAdLeavingApplication += HandleOnAdLeavingApplication;
        // Create an empty ad request.
        AdRequest request = CreateAdRequest();
        // Load the banner with the request.
        bannerView.LoadAd(request);
    }
    private void RequestRewardChestVideo()
    {
        string adUnitId = "YOUR_REWARDED_AD_UNIT_ID";
        // The singleton keeps its handlers between loads, so only the request is repeated.
        this.rewardChestVideo.LoadAd(this.CreateAdRequest(), adUnitId);
    }

    private void RequestInterstitial()
    {
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        // Each interstitial object is created with new handlers for one load, and the previous one
        // is destroyed first.
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(adUnitId);
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.OnAdOpening += HandleInterstitialOpened;
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
        interstitial.LoadAd(CreateAdRequest());
    }

    /// <summary>
    /// Does nothing when no rewarded video is loaded; noads is not consulted here.
    /// </summary>
    public void ShowChestReward()
    {
        if (this.rewardChestVideo.IsLoaded())
        {
            this.rewardChestVideo.Show();
        }
    }

    public void ShowVideo()
    {
        if (this.interstitial.IsLoaded()&&!noads)
        {
            this.interstitial.Show();
        }
    }

    //ChestReward HANDLE
    public void HandleRewardChestVideoLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardChestVideoLoaded event received " + args.ToString());
    }

    public void HandleRewardChestVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardChestVideoFailedToLoad event received with message: " + args.Message);
        // Retries the load straight away after a failure.
        RequestRewardChestVideo();
    }

    public void HandleRewardChestVideoOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardChestVideoOpened event received " + args.ToString());
    }

    public void HandleRewardChestVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print(
            "HandleRewardChestVideoStarted event received " + args.ToString());
    }

    public void HandleRewardChestVideoClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardChestVideoClosed event received " + args.ToString());
        // Loads the next rewarded video as soon as one closes.
        RequestRewardChestVideo();
    }

    /// <summary>
    /// Turns the reward amount into seconds (×60, so 5 becomes 300) and subtracts it from the chest
    /// held in Manager.now. It requires a Manager on Camera.main with now assigned.
    /// </summary>
    public void HandleRewardChestVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        float amount = (float)args.Amount*60;
        Camera.main.GetComponent<Manager>().now.GetReward(amount);
        MonoBehaviour.print(
            "HandleRewardChestVideoRewarded event received for "
            + amount.ToString() + " " + type);
    }

    public void HandleRewardChestVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardChestVideoLeftApplication event received " + args.ToString());
    }

    //Interstitial HANDLE
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLoaded event received");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            "HandleInterstitialFailedToLoad event received with message: " + args.Message);
        RequestInterstitial();
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialOpened event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialClosed event received");
        RequestInterstitial();
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }

    //Banner HANDLE
    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLoaded event received");
    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdOpened event received");
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdClosed event received");
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleAdLeftApplication event received");
    }
}
