using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of every ad network adapter. adIDs holds "appID" and "adUnitID". Each format overrides only
/// what it serves; the rest do nothing or answer false.
/// </summary>
public abstract class AdNetwork
{
	public Dictionary<string, string> adIDs = new Dictionary<string, string>();
	public AdNetworkName networkName;
	public PlaceholderName shownForPlaceholder = PlaceholderName.None;
	public bool isFailOver;
	public bool isInitialized;
	public RequestState isAdLoaded = RequestState.Idle;
	public CodeProfiler myProfiler;

	public abstract IEnumerator initialize(string gameObjectName, string uniqueDeviceID, bool userConsent);

	public virtual void requestAd(PlaceholderName placeholder = PlaceholderName.None)
	{
	}

	public virtual bool showAd()
	{
		return false;
	}

	public virtual bool isAdAvailable(PlaceholderName placeholder = PlaceholderName.None)
	{
		return false;
	}

	public virtual void requestBanner(BannerSize adSize, BannerPosition adPosition)
	{
	}

	public virtual void showBanner()
	{
	}

	public virtual void hideBanner()
	{
	}

	public virtual void configureNativeAd(GameObject unityGameObject, string image1, string image2)
	{
	}

	public virtual void onGUIForNativeAd()
	{
	}
}
