// Stand-in for the Google Mobile Ads SDK classes that src/GoogleMobileAds/ lacks
// (GoogleMobileAds.Api). No ad network is reached: a load completes on the next frame, each ad
// that shows prints one line on standard output, and so does a shown ad that closes or hides.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        /// <summary>The stand-in's switch, set only by tests: every load fails.</summary>
        public static bool FailLoads;

        public static void Initialize(string appId) { }

        /// <summary>Ends an ad's load: it fails under the switch, else the ad is marked loaded and OnAdLoaded is raised.</summary>
        internal static void FinishLoad(object ad, Action markLoaded, EventHandler<EventArgs> loadedEvent, EventHandler<AdFailedToLoadEventArgs> failedEvent)
        {
            if (FailLoads)
            {
                if (failedEvent != null) failedEvent(ad, new AdFailedToLoadEventArgs { Message = "No fill" });
                return;
            }
            markLoaded();
            if (loadedEvent != null) loadedEvent(ad, EventArgs.Empty);
        }

        internal static void Reset()
        {
            FailLoads = false;
            RewardBasedVideoAd.Instance = new RewardBasedVideoAd();
        }
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    /// <summary>Received through CustomNativeEventArgs; the game loads no native ads.</summary>
    public class CustomNativeTemplateAd { }

    public class BannerView
    {
        bool loaded, shown;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
        public void LoadAd(AdRequest request) { loaded = !MobileAds.FailLoads; }
        public void Show()
        {
            if (!loaded) return;
            shown = true;
            Console.WriteLine("ad: banner shown");
        }
        public void Hide()
        {
            if (!shown) return;
            shown = false;
            Console.WriteLine("ad: banner hidden");
        }
        public void Destroy() { loaded = shown = false; }
    }

    public class InterstitialAd
    {
        bool loaded, destroyed;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request)
        {
            Engine.Later(() =>
            {
                if (!destroyed) MobileAds.FinishLoad(this, () => loaded = true, OnAdLoaded, OnAdFailedToLoad);
            });
        }
        public bool IsLoaded() { return loaded; }
        /// <summary>An interstitial shows once; the player closes it on the next frame, unless it was destroyed.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("ad: interstitial shown");
            Engine.Later(() =>
            {
                if (destroyed) return;
                Console.WriteLine("ad: interstitial closed");
                if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
            });
        }
        public void Destroy() { destroyed = true; loaded = false; }
    }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; internal set; } = new RewardBasedVideoAd();
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            Engine.Later(() => MobileAds.FinishLoad(this, () => loaded = true, OnAdLoaded, OnAdFailedToLoad));
        }
        public bool IsLoaded() { return loaded; }

        /// <summary>The video is watched to its end: rewarded, then closed, on the next frame.</summary>
        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Console.WriteLine("ad: rewarded video shown");
            Engine.Later(() =>
            {
                if (OnAdRewarded != null) OnAdRewarded(this, new Reward { Type = "coins", Amount = 1 });
                if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
            });
        }
    }
}
