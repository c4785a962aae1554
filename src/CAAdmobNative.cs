/*
 * Loads an AdMob custom native template ad and draws two of its images onto scene objects.
 * configureNativeAd stores the names of two GameObjects, and requestAd builds a new AdLoader for
 * TemplateId. The load handler keeps the returned ad and marks isAdLoaded Completed.
 * onGUIForNativeAd then copies the Image1 and Image2 textures onto those objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;
public class CAAdmobNative : AdNetwork
{
	public const string TemplateId = "10085730";
	private CustomNativeTemplateAd nativeAd;
	private GameObject unityGameObject;
	private string image1;
	private string image2;
	/// <summary>
	/// No load handlers are attached here: requestAd attaches them to each AdLoader it builds.
	/// </summary>
	public override IEnumerator initialize(string gameObjectName, string uniqueDeviceID, bool userConsent)
	{
		myProfiler = new CodeProfiler();
		CAAdmob.Instance.initialize(adIDs["appID"]);
		CAAdmob.Instance.setUserConsent(userConsent);
		this.isInitialized = true;
		yield return "success";
	}

    public override void configureNativeAd(GameObject unityGameObject, string image1, string image2)
    {
        this.unityGameObject = unityGameObject;
        this.image1 = image1;
        this.image2 = image2;
    }

    public override void requestAd(PlaceholderName placeholder = PlaceholderName.None)
    {
        // Each request gets its own loader, with handlers attached before LoadAd so its loaded or
        // failed event reaches this object.
        AdLoader adLoader = new AdLoader.Builder(adIDs["adUnitID"]).ForCustomNativeAd(TemplateId).Build();
        adLoader.OnCustomNativeTemplateAdLoaded += this.HandleCustomNativeAdLoaded;
        adLoader.OnAdFailedToLoad += this.HandleNativeAdFailedToLoad;
        adLoader.LoadAd(CAAdmob.Instance.createAdRequest());
        this.isAdLoaded = RequestState.Requested;
    }

    public override bool showAd()
	{
		return false;
	}

	public override bool isAdAvailable(PlaceholderName placeholder = PlaceholderName.None)
	{
		// Reads the flag set by the handlers and by onUpdate, not a flag from the library.
		if (isAdLoaded== RequestState.Completed)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	private void HandleCustomNativeAdLoaded(object sender, CustomNativeEventArgs args)
	{
		// Only the latest loaded ad is kept; an earlier one is replaced.
		nativeAd = args.nativeAd;
		this.isAdLoaded = RequestState.Completed;
		ObveRia.Instance.onAdLoadSuccess(AdNetworkName.ADMOBNATIVEAD, AdFormat.NATIVE);
	}

	private void HandleNativeAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		CALogManager.Instance.Log(CALogManager.LogType.INFO, GetType().Name, "HandleNativeAdFailedToLoad", "Ad Loader fail event received with message: ", args.Message);
		this.isAdLoaded = RequestState.Failed;
		     ObveRia.Instance.onAdLoadFailed(AdNetworkName.ADMOBNATIVEAD, AdFormat.NATIVE);
	}

	public void HandleNativeAdWillLogImpression()
	{
	}

	public void HandleNativeAdDidClick()
	{
	}

	public override void onGUIForNativeAd()
	{
		onUpdate();
	}

	private void onUpdate()
	{
		if (isAdLoaded== RequestState.Completed)
		{
			Texture2D icon = nativeAd.GetTexture2D("Image1");
			Texture2D icon2 = nativeAd.GetTexture2D("Image2");
			// GameObject.Find looks up the names given to configureNativeAd, and each named object
			// needs a Renderer for the texture to be set.
			GameObject.Find(image1).GetComponent<Renderer>().material.mainTexture = icon;
			GameObject.Find(image2).GetComponent<Renderer>().material.mainTexture = icon2;
			// Resetting to Failed makes the textures apply once per loaded ad, so later GUI calls
			// do nothing until another load completes.
			this.isAdLoaded = RequestState.Failed;
		}
	}
}
