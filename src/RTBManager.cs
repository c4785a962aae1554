/*
 * Tracks, for each placeholder scene, whether an RTB lookup for interstitial or rewarded ads is
 * pending. initialize builds one RTBScene per CAScene. fetchAdNetworkFromAPI starts a request
 * through RTBNetworkManager only when that format's state allows it. RTBNetworkManager reports
 * back through onRequestFailed or onRequestSucceedWithScene, which set the final state and pass
 * the result to ObveRia.Instance.
 */
using UnityEngine;

public class RTBManager
{
    private RTBScene[] sceneList;
    private static RTBManager _instance;
    public static RTBManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RTBManager();
            }
            return _instance;
        }
    }
    public void initialize(CAScene[] scenesArray)
    {
        // Must run before any fetch. Every later sceneIndex indexes this array and must be below
        // scenesArray.Length.
        sceneList = new RTBScene[scenesArray.Length];
        for (int i = 0; i < scenesArray.Length; i++)
        {
           sceneList[i] = new RTBScene(scenesArray[i].placeholderName);
        }
    }


    /// <summary>
    /// Gets the adnetwork list.
    /// </summary>
    public void fetchAdNetworkFromAPI(int sceneIndex, AdFormat requestedAdType)
    {
        RTBScene scene = sceneList[sceneIndex];
        // Any other state, such as Requested, falls to default and is skipped, so each format has
        // at most one request pending per scene. For example, two quick INTERSTITIAL fetches for
        // scene 0 send one POST.
        switch (scene.getSceneState(requestedAdType))
        {
            case RequestState.Completed:
            case RequestState.Failed:
            case RequestState.Idle:
                getRTBAdNetwork(sceneIndex, requestedAdType);
                break;
            default:
                break;

        }
    }

    public void getRTBAdNetwork(int sceneIndex, AdFormat requestedAdType)
    {
        RTBScene scene = sceneList[sceneIndex];
        // Only INTERSTITIAL and REWARDED are sent; any other format changes nothing and sends
        // nothing.
        switch (requestedAdType)
        {
            case AdFormat.INTERSTITIAL:
                // Set before sending because the coroutine can fail before SendPostRequest
                // returns, for example when no NetworkLayer exists. Setting it afterwards would
                // overwrite that Failed with Requested.
                scene.interstitialLoadState = RequestState.Requested;
                RTBNetworkManager.Instance.SendPostRequest(AdFormat.INTERSTITIAL, sceneIndex, scene.placeholderName);
                break;
            case AdFormat.REWARDED:
                scene.rewardedLoadState = RequestState.Requested;
                RTBNetworkManager.Instance.SendPostRequest(AdFormat.REWARDED, sceneIndex, scene.placeholderName);
                break;
            default:
                break;
        }
    }

    public void onRequestFailed(AdFormat requestedAdType, int sceneIndex)
    {
        RTBScene scene = sceneList[sceneIndex];
        switch (requestedAdType)
        {
            case AdFormat.INTERSTITIAL:
                scene.interstitialLoadState = RequestState.Failed;
                ObveRia.Instance.onGetRTBFail(requestedAdType, sceneIndex);
                break;
            case AdFormat.REWARDED:
                scene.rewardedLoadState = RequestState.Failed;
                ObveRia.Instance.onGetRTBFail(requestedAdType, sceneIndex);
                break;
            default:
                break;
        }
    }

    public void onRequestSucceedWithScene(AdFormat requestedAdType, int sceneIndex, CAScene caScene)
    {
        RTBScene scene = sceneList[sceneIndex];
        switch (requestedAdType)
        {
            case AdFormat.INTERSTITIAL:
                scene.interstitialLoadState = RequestState.Completed;
                ObveRia.Instance.onGetRTBSuccess(requestedAdType, sceneIndex, caScene);
                break;
            case AdFormat.REWARDED:
                scene.rewardedLoadState = RequestState.Completed;
                ObveRia.Instance.onGetRTBSuccess(requestedAdType, sceneIndex, caScene);
                break;
            default:
                break;
        }
    }
}
