/*
 * The scene's ad layer: Awake publishes the static Instance and hands the inspector's scenes to
 * RTBManager. Start then builds four AdMob adapters, gives each the app ID and its own ad unit ID,
 * and initializes them one at a time before requesting ads. The public callbacks only log, except
 * that a shown rewarded video also raises the static event, and a bidding success overwrites one
 * scene's network list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ad layer's object in the scene. Its settings are set in the inspector; Start creates and
/// requests the AdMob adapters, which report back through the callbacks below.
/// </summary>
public class ObveRia : MonoBehaviour
{
	public static ObveRia Instance;

	public delegate void RewardedVideoAdShown();
	/// <summary>
	/// Static, so listeners subscribe without holding the instance; it stays null until someone
	/// subscribes.
	/// </summary>
	public static event RewardedVideoAdShown onRewardedVideoAdShownEvent;

	public bool ChildDirected;
	public string bundleIdentifier;
	public Platform platform;
	public bool userConsent = true;
	public CAScene[] scenes = new CAScene[0];

	public string admobAppID;
	public string admobInterstitialID;
	public string admobRewardedVideoID;
	public string admobNativeID;
	public string admobBannerID;
	public CABannerMediationDetails bannerDetails = new CABannerMediationDetails();
	public string nativeAdImage1;
	public string nativeAdImage2;

	/// <summary>
	/// Empty rather than null so OnGUI can loop safely before Start has built the adapters.
	/// </summary>
	private AdNetwork[] adNetworks = new AdNetwork[0];

	void Awake()
	{
		Instance = this;
		RTBManager.Instance.initialize(scenes);
	}

	/// <summary>
	/// Initializes the adapters one after another, then requests the interstitial, the rewarded
	/// video, the native ad and, when enabled, the banner.
	/// </summary>
	IEnumerator Start()
	{
		// The three arrays are parallel: index i pairs an adapter with its network name and ad
		// unit ID. The requests below use fixed indices 0 to 3, so all of them must keep this
		// order.
		adNetworks = new AdNetwork[] { new CAAdmobInterstitial(), new CAAdmobRewardedVideo(), new CAAdmobNative(), new CAAdmobBannerAd() };
		AdNetworkName[] names = { AdNetworkName.ADMOBINTERSTITIAL, AdNetworkName.ADMOBREWARDEDVIDEO, AdNetworkName.ADMOBNATIVEAD, AdNetworkName.ADMOBBANNER };
		string[] adUnitIDs = { admobInterstitialID, admobRewardedVideoID, admobNativeID, admobBannerID };
		for (int i = 0; i < adNetworks.Length; i++)
		{
			adNetworks[i].networkName = names[i];
			adNetworks[i].adIDs["appID"] = admobAppID;
			adNetworks[i].adIDs["adUnitID"] = adUnitIDs[i];
			// Yielding on StartCoroutine waits for each adapter's initialize to finish before the
			// next one starts, so no ad is requested until all four are initialized.
			yield return StartCoroutine(adNetworks[i].initialize(gameObject.name, string.Empty, userConsent));
		}
		adNetworks[0].requestAd();
		adNetworks[1].requestAd();
		// The native adapter gets its GameObject and image names before its request is made.
		adNetworks[2].configureNativeAd(gameObject, nativeAdImage1, nativeAdImage2);
		adNetworks[2].requestAd();
		// The banner adapter is initialized either way, but it is only asked for a banner when the
		// banner is enabled.
		if (bannerDetails.enabled)
		{
			adNetworks[3].requestBanner(bannerDetails.size, bannerDetails.position);
		}
	}

	void OnGUI()
	{
		foreach (AdNetwork adNetwork in adNetworks)
		{
			adNetwork.onGUIForNativeAd();
		}
	}

	public void onAdLoadSuccess(AdNetworkName adNetwork, AdFormat adFormat)
	{
		CALogManager.Instance.Log(CALogManager.LogType.INFO, GetType().Name, "onAdLoadSuccess", adNetwork.ToString(), adFormat.ToString());
	}

	public void onAdLoadFailed(AdNetworkName adNetwork, AdFormat adFormat)
	{
		CALogManager.Instance.Log(CALogManager.LogType.INFO, GetType().Name, "onAdLoadFailed", adNetwork.ToString(), adFormat.ToString());
	}

	/// <summary>
	/// A rewarded video shown raises onRewardedVideoAdShownEvent, which the game pays coins on.
	/// </summary>
	public void onAdShowSuccess(AdNetworkName adNetwork, AdFormat adFormat)
	{
		CALogManager.Instance.Log(CALogManager.LogType.INFO, GetType().Name, "onAdShowSuccess", adNetwork.ToString(), adFormat.ToString());
		// Raising an event that has no subscribers would throw, hence the null check; other
		// formats never raise it.
		if (adFormat == AdFormat.REWARDED && onRewardedVideoAdShownEvent != null)
		{
			onRewardedVideoAdShownEvent();
		}
	}

	public void onAdClosed(AdNetworkName adNetwork, AdFormat adFormat)
	{
		CALogManager.Instance.Log(CALogManager.LogType.INFO, GetType().Name, "onAdClosed", adNetwork.ToString(), adFormat.ToString());
	}

	public void onAdClick(AdNetworkName adNetwork, AdFormat adFormat)
	{
		CALogManager.Instance.Log(CALogManager.LogType.INFO, GetType().Name, "onAdClick", adNetwork.ToString(), adFormat.ToString());
	}

	public void onRewardedVideoAdCompleted(AdNetworkName adNetwork)
	{
		CALogManager.Instance.Log(CALogManager.LogType.INFO, GetType().Name, "onRewardedVideoAdCompleted", adNetwork.ToString(), string.Empty);
	}

	/// <summary>
	/// Puts the ad server's network list of that format into the scene at sceneIndex.
	/// </summary>
	public void onGetRTBSuccess(AdFormat adFormat, int sceneIndex, CAScene caScene)
	{
		// Any format other than INTERSTITIAL is stored as rewarded video. Each branch swaps in
		// caScene's details object rather than copying it, and a sceneIndex outside scenes throws.
		if (adFormat == AdFormat.INTERSTITIAL)
		{
			scenes[sceneIndex].interstitialAndVideoDetails = caScene.interstitialAndVideoDetails;
		}
		else
		{
			scenes[sceneIndex].rewardedVideoDetails = caScene.rewardedVideoDetails;
		}
		CALogManager.Instance.Log(CALogManager.LogType.INFO, GetType().Name, "onGetRTBSuccess", adFormat.ToString(), sceneIndex.ToString());
	}

	public void onGetRTBFail(AdFormat adFormat, int sceneIndex)
	{
		CALogManager.Instance.Log(CALogManager.LogType.INFO, GetType().Name, "onGetRTBFail", adFormat.ToString(), sceneIndex.ToString());
	}
}
