/*
 * Holds one placeholder's RTB request state for each of the two formats. Both states start Idle.
 */
using UnityEngine;

public class RTBScene
{
   public PlaceholderName placeholderName;
    public RequestState interstitialLoadState = RequestState.Idle;
    public RequestState rewardedLoadState = RequestState.Idle;
    public RTBScene(PlaceholderName p)
    {
        placeholderName = p;
    }

    public RequestState getSceneState(AdFormat requestedAdType)
    {
        if(requestedAdType == AdFormat.INTERSTITIAL)
        {
            return interstitialLoadState;
        }
        // Any format other than INTERSTITIAL, including NATIVE, reads the rewarded state.
        return rewardedLoadState;
    }
}
