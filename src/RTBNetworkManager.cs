/*
 * Performs the RTB lookup for RTBManager as a coroutine hosted on ObveRia.Instance. It builds a
 * JSON body describing the app, region, store, scene and ad format, compresses it, and posts it
 * through a NetworkLayer found in the scene. The response is polled each frame with a time limit,
 * decompressed when its Content-Encoding asks for it, and parsed. A message containing "completed"
 * becomes a CAScene listing the network order for the requested format. Results go back through
 * RTBManager.onRequestFailed or onRequestSucceedWithScene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;

public class RTBNetworkManager
{
    private static RTBNetworkManager _instance;
    public static RTBNetworkManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new RTBNetworkManager();
            }
            return _instance;
        }
    }

    public void SendPostRequest(AdFormat requestedAdType, int sceneIndex, PlaceholderName sceneID)
    {
        // This class is not a MonoBehaviour, so the coroutine runs on ObveRia.Instance and stops
        // if that object is destroyed.
        ObveRia.Instance.StartCoroutine(getAdNetworksListFromAPI(requestedAdType, sceneIndex, sceneID));
    }
    /// <summary>
    /// Returns null when no NetworkLayer exists in the scene; the caller then reports the request as
    /// failed.
    /// </summary>
    private WWW NetworkCall(int url, string strJson)
    {
        NetworkLayer networkObj = UnityEngine.Object.FindObjectOfType<NetworkLayer>();
        if (networkObj != null)
        {
            return networkObj.syncWithServer(url, strJson);
        }
        return null;
    }
    private IEnumerator getAdNetworksListFromAPI(AdFormat requestedAdType, int sceneIndex, PlaceholderName sceneID)
    {
        JSONClass jsonDetail = new JSONClass();
        jsonDetail.Add("package", ObveRia.Instance.bundleIdentifier.ToString());
        jsonDetail.Add("sdkVersion", "91");
        // Region is read from PlayerPrefs and is an empty string when it was never stored.
        jsonDetail["region"] = PlayerPrefs.GetString("ObveRia_Region", string.Empty);
        // The platform, sceneID and adType values are sent as their integer enum codes, so
        // reordering those enum members changes what the server receives.
        jsonDetail["store"].AsInt = (int)ObveRia.Instance.platform;
        jsonDetail["sceneID"].AsInt = (int)sceneID;
        jsonDetail["adType"].AsInt = (int)requestedAdType;
        // NetworkCall sends the compressed string, not the raw JSON.
        string compressedJson = CAAdnetworkUtils.CompressJson(jsonDetail.ToString());

        WWW strResponse = NetworkCall(3, compressedJson);
        if (strResponse == null)
        {
            RTBManager.Instance.onRequestFailed(requestedAdType, sceneIndex);
            yield break;
        }
        // timer adds Time.deltaTime each frame, so the 3-second limit is measured in scaled game
        // time. At 60 fps each frame adds about 0.0167, and the limit passes after about 181
        // frames. With Time.timeScale at 0 the timer never grows, and the loop waits until the
        // request finishes.
        float timer = 0f;
        float timeOut = 3f;
        bool failed = false;
        while (!strResponse.isDone)
        {
            if (timer > timeOut)
            {
                failed = true;
                break;
            }
            timer += Time.deltaTime;
            yield return null;
        }
        // A timeout and a transport error share this branch and its log text; after a timeout the
        // error can be empty.
        if (failed || !string.IsNullOrEmpty(strResponse.error))
        {
            CALogManager.Instance.Log(CALogManager.LogType.DEV, this.GetType().Name, "RTB API Response Timed Out...", strResponse.error, string.Empty);
            RTBManager.Instance.onRequestFailed(requestedAdType, sceneIndex);
            strResponse.Dispose();
            yield break;
        }
        else
        {
            //get the Status and session token

            string response = getResponseString(strResponse);
            // Disposed only after getResponseString has read the headers and text it needs.
            strResponse.Dispose();
            JSONNode jsonResponse = SimpleJSON.JSONNode.Parse(response);

            // The check is a substring match on the serialized message node.
            if (jsonResponse != null && jsonResponse["message"] != null && jsonResponse["message"].ToString().Contains("completed"))
            {
                if (jsonResponse["sessionToken"] != null)
                {
                    // Overwritten by each successful response that carries a token; kept as before
                    // otherwise.
                    PlayerPrefs.SetString("sessionToken", (string)jsonResponse["sessionToken"]);
                }

                RTBManager.Instance.onRequestSucceedWithScene(requestedAdType, sceneIndex, convertResponseToScene(jsonResponse, requestedAdType));
            }
            else
            {
                RTBManager.Instance.onRequestFailed(requestedAdType, sceneIndex );
            }
        }
    }

    private string getResponseString(WWW www)
    {
        string responseHeader = null;
        Dictionary<string, string> headers = www.responseHeaders;
        // Two spellings are tried in turn. If neither key is found, the body is returned as plain
        // text.
        if(headers.ContainsKey("Content-Encoding"))
        {
            responseHeader = headers["Content-Encoding"];
        }
        else
        {
            if(headers.ContainsKey("CONTENT-ENCODING"))
            {
                responseHeader = headers["CONTENT-ENCODING"];
            }
        }



        responseHeader = responseHeader == null ? string.Empty : responseHeader.ToLower();
        if (responseHeader.Equals("gzip") || responseHeader.Equals("binary/octet stream"))
        {
            // Uncompress the response using GZip
            string jsonResult = string.Empty;
            try
            {
                jsonResult = CAAdnetworkUtils.UnZip(www.text);
            }
            catch(Exception e)
            {
                // A decompression failure is logged and returns an empty string instead of
                // throwing to the coroutine.
                jsonResult = string.Empty;
                CALogManager.Instance.Log(CALogManager.LogType.INFO, this.GetType().Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Uncompression gave error..." + e.Message, string.Empty);
            }
            return jsonResult;
        }
        else
        {
            return www.text;
        }
    }


    private CAScene convertResponseToScene(JSONNode response, AdFormat requestedAdType)
    {
        CALogManager.Instance.Log(CALogManager.LogType.DEV, this.GetType().Name, "convertResponseToScene", "Response  : " + response.ToString(), string.Empty);
        CAScene caScene = null;
        // Checked again here, so the method returns null for any response without a "completed"
        // message.
        if (response["message"] != null && response["message"].ToString().Contains("completed"))
        {
            caScene = new CAScene();

            // Only the list for the requested format is filled; the other details field keeps
            // CAScene's default.
            if (requestedAdType == AdFormat.INTERSTITIAL)
            {
                caScene.interstitialAndVideoDetails = new CAInterstitialMediationDetails();
                // Only the first entry of sequences is read. Each adID integer is cast straight to
                // the network enum, so an entry with adID 2 becomes (AdNetworkNameInterstitial)2,
                // and the list order is kept.
                caScene.interstitialAndVideoDetails.networkList = new AdNetworkNameInterstitial[response["sequences"][0]["interstitialAndVideo"].Count];

                for (int index = 0; index < response["sequences"][0]["interstitialAndVideo"].Count; index++)
                {
                    caScene.interstitialAndVideoDetails.networkList[index] = (AdNetworkNameInterstitial)response["sequences"][0]["interstitialAndVideo"][index]["adID"].AsInt;
                }
            }
            else if (requestedAdType == AdFormat.REWARDED)
            {
                caScene.rewardedVideoDetails = new CARewardedVideoMediationDetails();
                caScene.rewardedVideoDetails.networkList = new AdNetworkNameRewardedVideo[response["sequences"][0]["rewardedVideo"].Count];

                for (int index = 0; index < response["sequences"][0]["rewardedVideo"].Count; index++)
                {
                    caScene.rewardedVideoDetails.networkList[index] = (AdNetworkNameRewardedVideo)response["sequences"][0]["rewardedVideo"][index]["adID"].AsInt;
                }
            }
        }
        return caScene;
    }
}
