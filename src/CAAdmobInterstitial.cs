/*
 * Wraps an AdMob InterstitialAd for the mediation layer. initialize sets up the shared CAAdmob
 * singleton and creates the CodeProfiler that requestAd reuses, so initialize must run before
 * requestAd. Each requestAd replaces the previous ad object and marks the state Requested. The
 * AdMob event handlers then move isAdLoaded on and forward load, open, close and click events to
 * ObveRia.Instance.
 */
using System;
using System.Collections;
using UnityEngine;
using GoogleMobileAds.Api;

internal class CAAdmobInterstitial : AdNetwork
{
    InterstitialAd interstitial;

    public override IEnumerator initialize(string gameObjectName, string uniqueDeviceID, bool userConsent)
    {
        myProfiler = new CodeProfiler();
        myProfiler.Start(GetType().Name, "initialize");
        
        try
        {
            CAAdmob.Instance.initialize(adIDs["appID"]);
            CAAdmob.Instance.setUserConsent(userConsent);
            // Set only if both CAAdmob calls succeed. If one throws, the exception is logged,
            // isInitialized is left unchanged and the coroutine still yields success.
            this.isInitialized = true;
        }
        catch (Exception ex)
        {
            CALogManager.Instance.Log(CALogManager.LogType.DEV, GetType().Name, "initialize", "Admob Exception: " + ex.Message + " " + ex.StackTrace, string.Empty);
        }
        myProfiler.Stop(GetType().Name, "initialize");
        yield return "success";
    }

    public override bool showAd()
    {
        return false;
    }

    public override void requestAd(PlaceholderName placeholder= PlaceholderName.None)
    {
        myProfiler.Start(GetType().Name, "requestAd");
        if (interstitial != null)
        {
            // The previous ad is destroyed before it is replaced, so only one InterstitialAd per
            // wrapper is kept.
            interstitial.Destroy();
        }
            interstitial = new InterstitialAd(adIDs["adUnitID"]);
            interstitial.OnAdLoaded += this.HandleInterstitialLoaded;
            interstitial.OnAdFailedToLoad += this.HandleInterstitialFailedToLoad;
            interstitial.OnAdOpening += this.HandleInterstitialOpened;
            interstitial.OnAdClosed += this.HandleInterstitialClosed;
            interstitial.OnAdLeavingApplication += this.HandleInterstitialLeftApplication;	
            interstitial.LoadAd(CAAdmob.Instance.createAdRequest());
        // Set after LoadAd; the loaded and failed handlers later move it to Completed or Failed.
        this.isAdLoaded = RequestState.Requested;
    }

    public override bool isAdAvailable(PlaceholderName placeholder)
	{
        // Asks the AdMob object directly rather than reading isAdLoaded; interstitial is null
        // until requestAd has run.
        if (interstitial.IsLoaded())
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        this.isAdLoaded = RequestState.Completed;
 ObveRia.Instance.onAdLoadSuccess(AdNetworkName.ADMOBINTERSTITIAL,AdFormat.INTERSTITIAL);
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // A failure whose message contains "Network Error" is ignored: isAdLoaded stays Requested
        // and no failure callback is sent.
        if(!args.Message.Contains("Network Error"))
        {
            this.isAdLoaded = RequestState.Failed;
             ObveRia.Instance.onAdLoadFailed(AdNetworkName.ADMOBINTERSTITIAL,AdFormat.INTERSTITIAL);
        }
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
     ObveRia.Instance.onAdShowSuccess(AdNetworkName.ADMOBINTERSTITIAL,AdFormat.INTERSTITIAL);
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
    ObveRia.Instance.onAdClosed(AdNetworkName.ADMOBINTERSTITIAL,AdFormat.INTERSTITIAL);
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
    // Leaving the app is reported to the mediation layer as a click.
    ObveRia.Instance.onAdClick(AdNetworkName.ADMOBINTERSTITIAL,AdFormat.INTERSTITIAL);
    }
}
