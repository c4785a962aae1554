/*
 * Serializable banner settings; network defaults to NONE and size to SmartBanner.
 */
using UnityEngine;

[System.Serializable]
public class CABannerMediationDetails
{
	public AdNetworkNameBanner adType = AdNetworkNameBanner.NONE;
	public bool enabled;
	public BannerPosition position;
	public BannerSize size = BannerSize.SmartBanner;
}
