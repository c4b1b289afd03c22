/*
 * Drives the ad helper's banner, interstitial and rewarded calls and checks what they print to the
 * console or pass to a callback. Each test starts with console output captured in a fresh writer
 * and both AdServer flags on. Dispose restores the console and the flags, since these are
 * process-wide statics shared with the other classes in the "engine" collection, which xUnit runs
 * one after another.
 */
using System;
using System.IO;
using ELROREL.Core.Helper;
using GoogleMobileAds.Api;
using Xunit;

[Collection("engine")]
public class AdsTests : IDisposable
{
    private StringWriter screen = new StringWriter();
    private TextWriter console = Console.Out;

    public AdsTests()
    {
        Console.SetOut(screen);
        AdServer.fill = AdServer.watchToEnd = true;
        AdsHelper.Instance.Init(false);
    }

    public void Dispose()
    {
        Console.SetOut(console);
        AdServer.fill = AdServer.watchToEnd = true;
    }

    [Fact]
    public void BannerShowsOnceUntilDestroyed()
    {
        AdsHelper.Instance.DestroyBannerView();
        AdsHelper.Instance.ShowBannerView();
        AdsHelper.Instance.ShowBannerView();
        AdsHelper.Instance.RequestBannerView();

        // EndsWith keeps whatever the earlier calls printed out of the check, so only the last
        // three lines are pinned.
        Assert.EndsWith("ad: banner at Bottom shown\nad: banner destroyed\nad: banner at Bottom shown\n", screen.ToString());
    }

    [Fact]
    public void InterstitialShowsWhenLoadedAndOtherwiseLoadsAgain()
    {
        AdServer.fill = false;
        AdsHelper.Instance.Init(false);
        AdsHelper.Instance.ShowInterstitialAd();
        AdServer.fill = true;
        AdsHelper.Instance.ShowInterstitialAd();
        AdsHelper.Instance.ShowInterstitialAd();

        // Equal on the whole capture means the constructor's Init, the show while fill was off and
        // the third show print nothing, so a shown interstitial is not shown again by the very
        // next call.
        Assert.Equal("ad: interstitial shown\n", screen.ToString());
    }

    [Fact]
    public void RewardedVideoReportsWhetherItWasWatchedOrNotLoaded()
    {
        var results = "";
        Action<bool, string> callback = (complete, message) => results += complete + " " + message + ";";

        AdsHelper.Instance.ShowRewardBasedVideoAd(callback);
        AdServer.watchToEnd = false;
        AdsHelper.Instance.ShowRewardBasedVideoAd(callback);
        AdServer.fill = false;
        // Init runs again so that a load is attempted while fill is off.
        AdsHelper.Instance.Init(false);
        AdsHelper.Instance.ShowRewardBasedVideoAd(callback);

        Assert.Equal("True Video Complete;False Not Complete Video;False Video load failed;", results);
    }
}
