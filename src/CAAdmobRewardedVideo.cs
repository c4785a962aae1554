/*
 * Drives AdMob's shared RewardBasedVideoAd for the mediation layer. initialize sets up CAAdmob,
 * takes the library's single RewardBasedVideoAd instance and subscribes the handlers once;
 * requestAd then loads that instance with the adUnitID. The handlers update isAdLoaded and forward
 * load, open, close, reward and click events to ObveRia.Instance. The reward event is reported as
 * a completed video.
 */
using System;
using System.Collections;
using UnityEngine;
using GoogleMobileAds.Api;

internal class CAAdmobRewardedVideo : AdNetwork
{
    RewardBasedVideoAd rewardBasedVideo;
    public override IEnumerator initialize(string gameObjectName, string uniqueDeviceID, bool userConsent)
    {
        myProfiler = new CodeProfiler();
        myProfiler.Start(GetType().Name, "initialize");

        try
        {
            CAAdmob.Instance.initialize(adIDs["appID"]);
            CAAdmob.Instance.setUserConsent(userConsent);
            // Register reward based video ad event handlers.
            rewardBasedVideo = RewardBasedVideoAd.Instance;
            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
            rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
            rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
            // Stays false if any step above throws. The exception is logged and the coroutine
            // still yields success.
            this.isInitialized = true;
        }
        catch (Exception ex)
        {
            CALogManager.Instance.Log(CALogManager.LogType.INFO, GetType().Name, "HandleNativeAdFailedToLoad", "ADMOB Exception: " + ex.Message, ex.StackTrace);
        }
        myProfiler.Stop(GetType().Name, "initialize");
        yield return "success";
    }
    public override bool showAd()
    {
        return false;
    }
    public override void requestAd(PlaceholderName placeholder = PlaceholderName.None)
    {
        // myProfiler is created in initialize, so requestAd depends on initialize having run. The
        // timing starts only when no measurement is already running.
        if(!myProfiler.IsRunning())
        {
            myProfiler.Start(GetType().Name, "requestAd");
        }
        rewardBasedVideo.LoadAd(CAAdmob.Instance.createAdRequest(), adIDs["adUnitID"]);
        this.isAdLoaded = RequestState.Requested;
    }
    public override bool isAdAvailable(PlaceholderName placeholder = PlaceholderName.None)
    {
        // Checks the library's own loaded state rather than isAdLoaded.
        if (rewardBasedVideo.IsLoaded())
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        this.isAdLoaded = RequestState.Completed;
     ObveRia.Instance.onAdLoadSuccess(AdNetworkName.ADMOBREWARDEDVIDEO, AdFormat.REWARDED);
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // A failure whose message contains "Network Error" leaves isAdLoaded at Requested and
        // sends no failure callback.
        if(!args.Message.Contains("Network Error"))
        {
            this.isAdLoaded = RequestState.Failed;
             ObveRia.Instance.onAdLoadFailed(AdNetworkName.ADMOBREWARDEDVIDEO, AdFormat.REWARDED);
        }
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
    ObveRia.Instance.onAdShowSuccess(AdNetworkName.ADMOBREWARDEDVIDEO, AdFormat.REWARDED);
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
     ObveRia.Instance.onAdClosed(AdNetworkName.ADMOBREWARDEDVIDEO, AdFormat.REWARDED);
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
     // Called when the library grants the reward; the amount and type in args are not passed on.
     ObveRia.Instance.onRewardedVideoAdCompleted(AdNetworkName.ADMOBREWARDEDVIDEO);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
     ObveRia.Instance.onAdClick(AdNetworkName.ADMOBREWARDEDVIDEO, AdFormat.REWARDED);
    }
}
