/*
 * Groups one placeholder with its interstitial and rewarded-video network orders, both of which
 * start as empty lists.
 */
using UnityEngine;

[System.Serializable]
public class CAScene
{
	public PlaceholderName placeholderName;
	public CAInterstitialMediationDetails interstitialAndVideoDetails = new CAInterstitialMediationDetails();
	public CARewardedVideoMediationDetails rewardedVideoDetails = new CARewardedVideoMediationDetails();
}
