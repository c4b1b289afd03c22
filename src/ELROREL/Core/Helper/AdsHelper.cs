/*
 * Wraps Google Mobile Ads banner, interstitial and rewarded-video ads behind a lazily created
 * singleton. Init must run first: it stores the test-mode flag read by createAdRequest, subscribes
 * to the shared rewarded-video object's events and starts loading an interstitial and a video.
 * Show methods play a loaded ad or else start a new load, and closing an interstitial or a video
 * starts the next load. For videos, the Opening handler clears a completion flag, the Rewarded
 * handler sets it, and the Closed handler reports it to the callbacks stored by
 * ShowRewardBasedVideoAd and then drops them.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;


namespace ELROREL.Core.Helper
{
    /// <summary>
    /// 广告辅助类
    /// </summary>
    public class AdsHelper
    {
        #region 实例字段

        /// <summary>
        /// Created on the first read of Instance, and the private constructor keeps it the only
        /// instance.
        /// </summary>
        private static AdsHelper _Instance;

        #endregion
        #region 字段

        //开发模式
        private bool _enableTestMode;

        private BannerView _bannerView;
        private InterstitialAd _interstitialAd;
        private RewardBasedVideoAd _rewardBasedVideoAd;

        /// <summary>
        /// Cleared when a video opens and set by the Rewarded event; it is read only when the video
        /// closes, to pick success or failure.
        /// </summary>
        private bool _isVideoComplete;
        /// <summary>
        /// Multicast delegate: each ShowRewardBasedVideoAd call made while a video is loaded adds
        /// to it, so every waiting caller gets the same result at close.
        /// </summary>
        private Action<bool, string> _rewardedCallback;

        #endregion

        #region 属性

        public static AdsHelper Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new AdsHelper();
                }

                return _Instance;
            }
        }

        #endregion
        private AdsHelper()
        {

        }


        #region 方法
        /// <summary>
        /// In test mode the request names the simulator and one device as test devices; otherwise a
        /// plain request is built. Every load in this class goes through here.
        /// </summary>
        AdRequest createAdRequest()
        {
            if (_enableTestMode)
            {
                return new AdRequest.Builder()
                    .AddTestDevice("SIMULATOR")
                    .AddTestDevice("YOUR_TEST_DEVICE_ID")
                    .Build();
            }
            else
            {
                return new AdRequest.Builder()
                    .Build();
            }
        }

        private void requestBannerView()
        {
            string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
            // SmartBanner fits the banner to the screen width, and it is anchored to the bottom
            // edge.
            _bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
            _bannerView.OnAdLoaded += handleBannerViewAdLoaded;
            _bannerView.OnAdFailedToLoad += handleBannerViewAdFailedToLoad;
            _bannerView.OnAdOpening += handleBannerViewAdOpening;
            _bannerView.OnAdClosed += handleBannerViewAdClosed;
            _bannerView.OnAdLeavingApplication += handleBannerViewAdLeavingApplication;

            // Handlers are attached before LoadAd so the load result is not missed.
            _bannerView.LoadAd(this.createAdRequest());
        }

        private void requestInterstitialAd()
        {
            string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
            // An InterstitialAd serves one show, so a fresh object is made for each load and the
            // old one is destroyed first.
            if (_interstitialAd != null)
                _interstitialAd.Destroy();
            _interstitialAd = new InterstitialAd(adUnitId);
            _interstitialAd.OnAdLoaded += handleInterstitialAdLoaded;
            _interstitialAd.OnAdFailedToLoad += handleInterstitialAdFailedToLoad;
            _interstitialAd.OnAdOpening += handleInterstitialAdOpening;
            _interstitialAd.OnAdClosed += handleInterstitialAdClosed;
            _interstitialAd.OnAdLeavingApplication += handleInterstitialAdLeavingApplication;

            _interstitialAd.LoadAd(this.createAdRequest());
        }

        private void requestRewardBasedVideoAd()
        {
            string adUnitId = "YOUR_REWARDED_VIDEO_AD_UNIT_ID";
            // Unlike the banner and interstitial, no new object is made; the same video object is
            // reloaded after each close or failed show.
            _rewardBasedVideoAd.LoadAd(this.createAdRequest(), adUnitId);
        }
        #endregion

        #region 公开方法
        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="enableTestMode">开发模式</param>
        public void Init(bool enableTestMode)
        {
            _enableTestMode = enableTestMode;

            // RewardBasedVideoAd.Instance is one object for the app, so its handlers are
            // subscribed here and serve every later load.
            this._rewardBasedVideoAd = RewardBasedVideoAd.Instance;
            this._rewardBasedVideoAd.OnAdLoaded += this.handleRewardBasedVideoAdLoaded;
            this._rewardBasedVideoAd.OnAdFailedToLoad += this.handleRewardBasedVideoAdFailedToLoad;
            this._rewardBasedVideoAd.OnAdOpening += this.handleRewardBasedVideoAdOpening;
            this._rewardBasedVideoAd.OnAdStarted += this.handleRewardBasedVideoAdStarted;
            this._rewardBasedVideoAd.OnAdClosed += this.handleRewardBasedVideoAdClosed;
            this._rewardBasedVideoAd.OnAdRewarded += this.handleRewardBasedVideoAdRewarded;
            this._rewardBasedVideoAd.OnAdLeavingApplication += this.handleRewardBasedVideoAdLeavingApplication;


            // Both loads start here so that an interstitial and a video can be ready for the first
            // Show calls; the banner waits for RequestBannerView or ShowBannerView.
            this.requestInterstitialAd();
            this.requestRewardBasedVideoAd();
        }


        /// <summary>
        /// 请求广告
        /// </summary>
        public void RequestBannerView()
        {
            // Any current banner is destroyed so that a fresh one is created and loaded, whereas
            // ShowBannerView does nothing when a banner exists.
            if (_bannerView != null)
            {
                _bannerView.Destroy();
                _bannerView = null;
            }

            this.requestBannerView();
        }
        /// <summary>
        /// 销毁Banner广告
        /// </summary>
        public void DestroyBannerView()
        {
            if (_bannerView != null)
            {
                _bannerView.Destroy();
                _bannerView = null;
            }

        }
        /// <summary>
        /// 显示Banner广告
        /// </summary>
        public void ShowBannerView()
        {
            // A new BannerView is displayed once it loads, so creating it is enough here.
            if (_bannerView == null)
            {
                this.requestBannerView();
            }
        }

        /// <summary>
        /// 显示插屏广告
        /// </summary>
        public void ShowInterstitialAd()
        {
            // When not loaded, nothing shows on this call; a new load starts, and since
            // requestInterstitialAd destroys the current object, any load still in progress is
            // discarded.
            if (this._interstitialAd.IsLoaded())
            {
                this._interstitialAd.Show();
            }
            else
            {
                this.requestInterstitialAd();
            }
        }

        /// <summary>
        /// 显示视频广告
        /// </summary>
        /// <param name="callback"></param>
        public void ShowRewardBasedVideoAd(Action<bool, string> callback)
        {
            if (this._rewardBasedVideoAd.IsLoaded())
            {
                // Callbacks are added rather than replaced, and they run only when the video
                // closes.
                this._rewardedCallback += callback;
                this._rewardBasedVideoAd.Show();
            }
            else
            {
                // When no video is loaded, the callback reports failure at once and is not kept.
                // A new load is started for a later call.
                if(callback != null)
                    callback(false, "Video load failed");
                Debug.Log("[AdsHelper]:Video load failed");
                this.requestRewardBasedVideoAd();
            }
        }
        #endregion


        //Google AdMob传过来的事件
        #region BannerView 广告数据
        private void handleBannerViewAdLoaded(object sender, EventArgs args)
        {
            Debug.Log("[AdsHelper]:BannerView AdLoaded");
        }

        private void handleBannerViewAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            Debug.Log("[AdsHelper]:BannerView AdFailedToLoad : " + args.Message);
        }

        private void handleBannerViewAdOpening(object sender, EventArgs args)
        {
            Debug.Log("[AdsHelper]:BannerView AdOpening");
        }

        private void handleBannerViewAdClosed(object sender, EventArgs args)
        {
            Debug.Log("[AdsHelper]:BannerView AdClosed");
        }

        private void handleBannerViewAdLeavingApplication(object sender, EventArgs args)
        {
            Debug.Log("[AdsHelper]:BannerView AdLeavingApplication");
        }
        #endregion


        #region Interstitial广告数据
        private void handleInterstitialAdLoaded(object sender, EventArgs args)
        {
            Debug.Log("[AdsHelper]:Interstitial AdLoaded");
        }

        private void handleInterstitialAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            Debug.Log("[AdsHelper]:Interstitial AdFailedToLoad : " + args.Message);
        }

        private void handleInterstitialAdOpening(object sender, EventArgs args)
        {
            Debug.Log("[AdsHelper]:Interstitial AdOpening");
        }

        private void handleInterstitialAdClosed(object sender, EventArgs args)
        {
            Debug.Log("[AdsHelper]:Interstitial AdClosed");
            // Reloading right after the close keeps the next interstitial ready.
            this.requestInterstitialAd();
        }

        private void handleInterstitialAdLeavingApplication(object sender, EventArgs args)
        {
            Debug.Log("[AdsHelper]:Interstitial AdLeavingApplication");
        }

        #endregion

        #region RewardBasedVideo广告数据
        private void handleRewardBasedVideoAdLoaded(object sender, EventArgs args)
        {
            Debug.Log("[AdsHelper]:RewardBasedVideo AdLoaded");
        }

        private void handleRewardBasedVideoAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            Debug.Log("[AdsHelper]:RewardBasedVideo AdFailedToLoad : " + args.Message);
        }

        private void handleRewardBasedVideoAdOpening(object sender, EventArgs args)
        {
            Debug.Log("[AdsHelper]:RewardBasedVideo AdOpening");
            // Reset at opening so that a reward from an earlier video cannot count for this one.
            _isVideoComplete = false;
        }

        private void handleRewardBasedVideoAdStarted(object sender, EventArgs args)
        {
            Debug.Log("[AdsHelper]:RewardBasedVideo AdStarted");
        }

        private void handleRewardBasedVideoAdClosed(object sender, EventArgs args)
        {
            Debug.Log("[AdsHelper]:RewardBasedVideo AdClosed");
            // The reload starts before the callbacks run, so callers see a fresh load already
            // under way.
            this.requestRewardBasedVideoAd();

            if (_rewardedCallback != null)
            {
                if (this._isVideoComplete)
                {
                    _rewardedCallback(true, "Video Complete");
                }
                else
                {
                    _rewardedCallback(false, "Not Complete Video");
                }
                // Cleared so that each callback runs once and the next show starts with no
                // listeners.
                _rewardedCallback = null;
            }
        }

        private void handleRewardBasedVideoAdRewarded(object sender, Reward args)
        {
            Debug.Log("[AdsHelper]:RewardBasedVideo AdRewarded");

            // Only the flag is set here, and callers are told when the video closes.
            this._isVideoComplete = true;
        }

        private void handleRewardBasedVideoAdLeavingApplication(object sender, EventArgs args)
        {
            Debug.Log("[AdsHelper]:RewardBasedVideo AdLeavingApplication");
        }
        #endregion
    }
}
