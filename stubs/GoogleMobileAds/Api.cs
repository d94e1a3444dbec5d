// Stand-in for the AdMob plugin's GoogleMobileAds.Api: an ad service with no network. LoadAd loads at
// once and raises OnAdLoaded; Show raises the plugin's events in order and unloads the ad.
using System;
using System.Collections.Generic;
using GoogleMobileAds.Common;
using UnityEngine;

// With no network no ad fails to load, and no ad is clicked: those events never fire.
#pragma warning disable CS0067

namespace GoogleMobileAds.Api
{
    public class MobileAds
    {
        static IMobileAdsClient client;

        public static void Initialize(string appId)
        {
            client = new MobileAdsClient();
            client.Initialize(appId);
        }
    }

    class MobileAdsClient : IMobileAdsClient
    {
        string appId;
        float volume = 1f;
        bool muted;
        bool pauseOnBackground;

        public void Initialize(string appId)
        {
            this.appId = appId;
            Debug.Log("Ads: initialized for " + appId);
        }

        /// <summary>
        /// These settings are only stored and never read, so unlike the plugin they have no effect
        /// on ad audio or pausing.
        /// </summary>
        public void SetApplicationVolume(float volume) { this.volume = volume; }

        public void SetApplicationMuted(bool muted) { this.muted = muted; }

        public void SetiOSAppPauseOnBackground(bool pause) { pauseOnBackground = pause; }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    /// <summary>
    /// One rewarded video for the app. The reward that an ad unit gives is set as in the ad
    /// service's console, with SetReward.
    /// </summary>
    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        static readonly Dictionary<string, Reward> rewards = new Dictionary<string, Reward>();
        string loadedUnit;

        static RewardBasedVideoAd()
        {
            Application.quitting += () => instance = null;
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new RewardBasedVideoAd();
                }
                return instance;
            }
        }

        public static void SetReward(string adUnitId, string type, double amount)
        {
            rewards[adUnitId] = new Reward { Type = type, Amount = amount };
        }

        public void LoadAd(AdRequest request, string adUnitId)
        {
            loadedUnit = adUnitId;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loadedUnit != null;
        }

        public void Show()
        {
            string unit = loadedUnit;
            if (unit == null)
            {
                return;
            }
            loadedUnit = null;
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            // Only a unit registered with SetReward raises OnAdRewarded, whereas the real service
            // grants the reward set for the unit in its console.
            if (rewards.TryGetValue(unit, out Reward reward))
            {
                OnAdRewarded?.Invoke(this, reward);
            }
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
            this.adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            if (!loaded)
            {
                return;
            }
            loaded = false;
            Debug.Log("Ads: interstitial " + adUnitId + " shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            loaded = false;
        }
    }

    public class BannerView
    {
        public readonly string adUnitId;
        public readonly AdPosition position;
        bool loaded;

        /// <summary>
        /// The size is ignored and AdSize holds no dimensions, unlike the plugin, whose Banner size
        /// is 320 by 50.
        /// </summary>
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
        }

        /// <summary>
        /// The banner on the screen, or null.
        /// </summary>
        public static BannerView OnScreen { get; private set; }

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        static BannerView()
        {
            Application.quitting += () => OnScreen = null;
        }

        public void LoadAd(AdRequest request)
        {
            loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        }

        public void Show()
        {
            if (loaded)
            {
                OnScreen = this;
            }
        }

        public void Destroy()
        {
            loaded = false;
            if (OnScreen == this)
            {
                OnScreen = null;
            }
        }
    }
}
