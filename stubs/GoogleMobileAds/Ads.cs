// Stand-in for the Google Mobile Ads plug-in (not the plug-in): no ad network is reached. A load
// fills at once unless AdServer.fill is off; showing an ad prints a line, and a rewarded video is
// watched to the end unless AdServer.watchToEnd is off. Only tests change AdServer.
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Api
{
    public static class AdServer
    {
        public static bool fill = true, watchToEnd = true;
    }

    public class AdRequest
    {
        public List<string> testDevices = new List<string>();

        public class Builder
        {
            private AdRequest _request = new AdRequest();

            public Builder AddTestDevice(string deviceId)
            {
                _request.testDevices.Add(deviceId);
                return this;
            }

            public AdRequest Build()
            {
                return _request;
            }
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Top, Bottom }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        protected string kind;
        private bool _loaded;

        public bool IsLoaded()
        {
            return _loaded;
        }

        protected void load()
        {
            _loaded = AdServer.fill;
            if (_loaded)
                OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else
                OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" });
        }

        protected void open()
        {
            _loaded = false;
            Console.WriteLine("ad: " + kind + " shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
        }

        protected void close()
        {
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    // A banner shows as soon as it loads and stays until destroyed.
    public class BannerView : Ad
    {
        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            kind = "banner at " + position;
        }

        public void LoadAd(AdRequest request)
        {
            load();
            if (IsLoaded())
                open();
        }

        public void Destroy()
        {
            Console.WriteLine("ad: banner destroyed");
        }
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId)
        {
            kind = "interstitial";
        }

        public void LoadAd(AdRequest request)
        {
            load();
        }

        public void Show()
        {
            open();
            // Show raises OnAdClosed straight after OnAdOpening in this stub, while in the plugin
            // the close event comes only when the user dismisses the ad.
            close();
        }

        // Nothing native to release in the stand-in.
        public void Destroy()
        {
        }
    }

    public class RewardBasedVideoAd : Ad
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd { kind = "rewarded video" };

        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            load();
        }

        public void Show()
        {
            open();
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            if (AdServer.watchToEnd)
                OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
            close();
        }
    }
}
