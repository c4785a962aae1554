/*
 * Connects the AdNetwork banner calls to an AdMob BannerView. initialize only sets up the shared
 * CAAdmob singleton with the appID and the consent flag. requestBanner turns the wrapper's size
 * and position enums into AdMob values, builds a new view for the adUnitID and loads it with a
 * request from CAAdmob. Load results are only written to the Unity log.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;

internal class CAAdmobBannerAd : AdNetwork
{
    /// <summary>
    /// Set by requestBanner and null until the first request, which is why hideBanner checks it.
    /// </summary>
    GoogleMobileAds.Api.BannerView bannerView;
    public override IEnumerator initialize(string gameObjectName, string deviceID, bool userConsent)
    {
        // adIDs comes from the AdNetwork base and needs an appID entry here and an adUnitID entry
        // for requestBanner.
        CAAdmob.Instance.initialize(adIDs["appID"]);
        CAAdmob.Instance.setUserConsent(userConsent);
        // The coroutine ends after one yielded value, which is always "success".
        yield return "success";
    }
    public override void requestBanner(BannerSize adSize,BannerPosition adPosition)
    {
        // These starting values are overwritten by the switches below. Any enum value not listed
        // falls to a default: an unmapped BannerPosition becomes AdPosition.Top, and an unmapped
        // BannerSize becomes AdSize.Banner.
        GoogleMobileAds.Api.AdPosition adposition = GoogleMobileAds.Api.AdPosition.Top;
        GoogleMobileAds.Api.AdSize adsize = GoogleMobileAds.Api.AdSize.Banner;
        switch (adPosition)
        {
            case BannerPosition.Top:
                adposition = GoogleMobileAds.Api.AdPosition.Top;
                break;
            case BannerPosition.Bottom:
                adposition = GoogleMobileAds.Api.AdPosition.Bottom;
                break;
            case BannerPosition.Center:
                adposition = GoogleMobileAds.Api.AdPosition.Center;
                break;
            case BannerPosition.BottomLeft:
                adposition = GoogleMobileAds.Api.AdPosition.BottomLeft;
                break;
            case BannerPosition.BottomRight:
                adposition = GoogleMobileAds.Api.AdPosition.BottomRight;
                break;
            case BannerPosition.TopLeft:
                adposition = GoogleMobileAds.Api.AdPosition.TopLeft;
                break;
            case BannerPosition.TopRight:
                adposition = GoogleMobileAds.Api.AdPosition.TopRight;
                break;
            default:
                adposition = GoogleMobileAds.Api.AdPosition.Top;
                break;
        }

        switch (adSize)
        {
            case BannerSize.Banner:
                adsize = GoogleMobileAds.Api.AdSize.Banner;
                break;
            case BannerSize.IABBanner:
                adsize = GoogleMobileAds.Api.AdSize.IABBanner;
                break;
            case BannerSize.Leaderboard:
                adsize = GoogleMobileAds.Api.AdSize.Leaderboard;
                break;
            case BannerSize.MediumRectangle:
                adsize = GoogleMobileAds.Api.AdSize.MediumRectangle;
                break;
            case BannerSize.SmartBanner:
                adsize = GoogleMobileAds.Api.AdSize.SmartBanner;
                break;
            default:
                adsize = GoogleMobileAds.Api.AdSize.Banner;
                break;
        }


            // A new view is built on every call. The handlers are attached before LoadAd so the
            // loaded and failed events reach this object.
            bannerView = new GoogleMobileAds.Api.BannerView(adIDs["adUnitID"], adsize, adposition);
            bannerView.OnAdLoaded += this.HandleBannerAdLoaded;
            bannerView.OnAdFailedToLoad += this.HandleBannerAdFailedToLoad;
            bannerView.OnAdOpening += this.HandleBannerAdOpened;
            bannerView.OnAdClosed += this.HandleBannerAdClosed;
            bannerView.OnAdLeavingApplication += this.HandleBannerAdLeftApplication;
            bannerView.LoadAd(CAAdmob.Instance.createAdRequest());
    }
    public override void showBanner()
    {
            
    }

    public override void hideBanner()
    {
        // Destroy removes the view instead of hiding it, so showing a banner again needs another
        // requestBanner call.
        if (bannerView != null)
        {
            bannerView.Destroy();
        }
    }
    public void HandleBannerAdLoaded(object sender, EventArgs args)
    {
        Debug.Log("Banner: Banner Loaded");
    }

    public void HandleBannerAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("Banner: Failed to Load with Error " + args.Message);
    }

    public void HandleBannerAdOpened(object sender, EventArgs args)
    {
    }

    public void HandleBannerAdClosed(object sender, EventArgs args)
    {
    }

    public void HandleBannerAdLeftApplication(object sender, EventArgs args)
    {
    }
}
