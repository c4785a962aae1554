using UnityEngine;

/// <summary>
/// Serializable so Unity saves these fields and shows them in the inspector. The bidding fetch
/// replaces networkList with the ad server's order.
/// </summary>
[System.Serializable]
public class CARewardedVideoMediationDetails
{
	public AdNetworkNameRewardedVideo[] networkList = new AdNetworkNameRewardedVideo[0];
}
