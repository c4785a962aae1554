/*
 * Keeps running counts of ad requests, impressions and clicks in PlayerPrefs, one integer per
 * combination of event kind, network, placeholder, scene-session flag and failover flag. The save
 * methods increment counters. getQueueEventStats reads every network and placeholder with all four
 * flag combinations into an "eventStats" JSON array, resetQueueEventStats subtracts such a
 * snapshot back out, and resetAllQueueEventStats zeroes everything. All of them must build keys in
 * the same layout, or reads and resets miss counters. Gzip and Base64 helpers and a reflection
 * check of which ad network wrapper classes exist complete the class.
 */
using UnityEngine;
using System;
using System.IO;
using Unity.IO.Compression;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using System.Linq;
public class CAAdnetworkUtils
{
	/// <summary>
	/// Key pieces joined by the separator into PlayerPrefs counter keys; changing any of them
	/// orphans counters already stored under the old keys.
	/// </summary>
	private const string TAG_SEPARATOR = "_";
	private const string TAG_REQUEST = "Req";
	private const string TAG_IMPRESSION = "Imp";
	private const string TAG_CLICK = "Clk";
	private const string TAG_NETWORK_TYPE = "AdNetworkType";
	private const string TAG_SCENE_ID = "SceneType";
	private const string TAG_ISFAILOVER = "FO";
	private const string TAG_SCENE_SESSION = "SS";
	
	/// <summary>
	/// Field names of each JSON entry; resetQueueEventStats reads back the same names, so they must
	/// match what getQueueEventStats writes.
	/// </summary>
	private const string JSON_ADID = "adID";
	private const string JSON_SCENE_ID = "sceneID";
	private const string JSON_REQUEST = "request";
	private const string JSON_IMPRESSION = "impression";
	private const string JSON_CLICK = "click";
	private const string JSON_FAILOVER = "failover";
	private const string JSON_SCENE_SESSION = "scenesession";
	
	/// <summary>
	/// Increments the request counter for the network's enum value, its placeholder and the two
	/// flags; the two methods below differ only in the key prefix.
	/// </summary>
	public static void saveAdNetworkRequest(AdNetwork adNetwork, bool isSceneSession) 
	{
		// Enum values and flags go in as integers, e.g. network 3, placeholder 5, scene session
		// true and not failover give "Req_AdNetworkType_3_SceneType_5_SS_1_FO_0".
		string tag = string.Concat(TAG_REQUEST, TAG_SEPARATOR,
			TAG_NETWORK_TYPE, TAG_SEPARATOR, (int) adNetwork.networkName, TAG_SEPARATOR,
			TAG_SCENE_ID, TAG_SEPARATOR, (int) adNetwork.shownForPlaceholder, TAG_SEPARATOR,
			TAG_SCENE_SESSION, TAG_SEPARATOR, isSceneSession? 1 : 0, TAG_SEPARATOR,
			TAG_ISFAILOVER, TAG_SEPARATOR, adNetwork.isFailOver? 1 : 0);
		// A missing key reads as 0, so the first call stores 1; the addition is unchecked by
		// default, so a counter at int.MaxValue wraps to int.MinValue.
		int requestCount = PlayerPrefs.GetInt(tag, 0);
		PlayerPrefs.SetInt(tag, requestCount + 1);
	}
	
	/// <summary>
	/// Same read-and-increment as saveAdNetworkRequest, under the "Imp" prefix.
	/// </summary>
	public static void saveAdNetworkImpression(AdNetwork adNetwork, bool isSceneSession)
	{
		string tag = string.Concat(TAG_IMPRESSION, TAG_SEPARATOR,
			TAG_NETWORK_TYPE, TAG_SEPARATOR, (int) adNetwork.networkName, TAG_SEPARATOR,
			TAG_SCENE_ID, TAG_SEPARATOR, (int) adNetwork.shownForPlaceholder, TAG_SEPARATOR,
			TAG_SCENE_SESSION, TAG_SEPARATOR, isSceneSession? 1 : 0, TAG_SEPARATOR,
			TAG_ISFAILOVER, TAG_SEPARATOR, adNetwork.isFailOver? 1 : 0);
		int requestCount = PlayerPrefs.GetInt(tag, 0);
		PlayerPrefs.SetInt(tag, requestCount + 1);
	}
	
	/// <summary>
	/// Same scheme under the "Clk" prefix; getQueueEventStats and both reset methods rebuild these
	/// three prefixes and must stay in step with them.
	/// </summary>
	public static void saveAdNetworkClick(AdNetwork adNetwork, bool isSceneSession)
	{
		string tag = string.Concat(TAG_CLICK, TAG_SEPARATOR,
			TAG_NETWORK_TYPE, TAG_SEPARATOR, (int) adNetwork.networkName, TAG_SEPARATOR,
			TAG_SCENE_ID, TAG_SEPARATOR, (int) adNetwork.shownForPlaceholder, TAG_SEPARATOR,
			TAG_SCENE_SESSION, TAG_SEPARATOR, isSceneSession? 1 : 0, TAG_SEPARATOR,
			TAG_ISFAILOVER, TAG_SEPARATOR, adNetwork.isFailOver? 1 : 0);
		int requestCount = PlayerPrefs.GetInt(tag, 0);
		PlayerPrefs.SetInt(tag, requestCount + 1);
	}
	
	/// <summary>
	/// Builds {"eventStats":[{adID, sceneID, request, impression, click, scenesession, failover},
	/// ...]} with one entry per network, placeholder and flag combination whose three counters are
	/// not all zero. Counters are only read here, not cleared; once the result has been used, pass
	/// it to resetQueueEventStats to remove just the reported amounts. With no counters set,
	/// nothing is added to the returned object.
	/// </summary>
	public static JSONClass getQueueEventStats()
	{
		JSONClass eventJson = new JSONClass();
		// Always equals the number of entries written so far, so each matching combination takes
		// the next array slot and the array has no gaps.
		int eventJsonIndex = 0;
		
		// Counters are read only for values defined in AdNetworkName and PlaceholderName, which
		// are the same values the save methods cast into keys.
		foreach (int adID in Enum.GetValues(typeof(AdNetworkName)))
		{
			foreach(int sceneID in Enum.GetValues(typeof(PlaceholderName)))
			{
				// Shared key prefix up to "SS_"; the scene-session digit, "_FO_" and the failover
				// digit are appended per combination below, matching the keys the save methods
				// write.
				string requestTag = TAG_REQUEST + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + adID + TAG_SEPARATOR + TAG_SCENE_ID + TAG_SEPARATOR + sceneID + TAG_SEPARATOR + TAG_SCENE_SESSION + TAG_SEPARATOR;
				string impressionTag = TAG_IMPRESSION + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + adID + TAG_SEPARATOR + TAG_SCENE_ID + TAG_SEPARATOR + sceneID + TAG_SEPARATOR + TAG_SCENE_SESSION + TAG_SEPARATOR;
				string clickTag = TAG_CLICK + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + adID + TAG_SEPARATOR + TAG_SCENE_ID + TAG_SEPARATOR + sceneID + TAG_SEPARATOR + TAG_SCENE_SESSION + TAG_SEPARATOR;
				
				// requestTag + 0(Not scenesession) + 0(Not fail-over)
				int requestCount = PlayerPrefs.GetInt(requestTag + "0" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "0", 0);
				int impressionCount = PlayerPrefs.GetInt(impressionTag + "0" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "0", 0);
				int clickCount = PlayerPrefs.GetInt(clickTag + "0" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "0", 0);
				// An entry is written when any of the three counts is non-zero, so a combination
				// with requests but no impressions still appears, with impression 0.
				if(impressionCount > 0 || requestCount > 0 || clickCount > 0)
				{
					eventJson["eventStats"][eventJsonIndex][JSON_ADID].AsInt = adID;
					eventJson["eventStats"][eventJsonIndex][JSON_SCENE_ID].AsInt = sceneID;
					eventJson["eventStats"][eventJsonIndex][JSON_REQUEST].AsInt = requestCount;
					eventJson["eventStats"][eventJsonIndex][JSON_IMPRESSION].AsInt = impressionCount;
					eventJson["eventStats"][eventJsonIndex][JSON_CLICK].AsInt = clickCount;
					// The flag values written here must match the key just read, since
					// resetQueueEventStats rebuilds the key from them.
					eventJson["eventStats"][eventJsonIndex][JSON_SCENE_SESSION].AsInt = 0;
					eventJson["eventStats"][eventJsonIndex][JSON_FAILOVER].AsInt = 0;
					eventJsonIndex++;
				}
				
				// requestTag + 1(Is scenesession) + 0(Not fail-over)
				requestCount = PlayerPrefs.GetInt(requestTag + "1" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "0", 0);
				impressionCount = PlayerPrefs.GetInt(impressionTag + "1" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "0", 0);
				clickCount = PlayerPrefs.GetInt(clickTag + "1" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "0", 0);
				if(impressionCount > 0 || requestCount > 0 || clickCount > 0)
				{
					eventJson["eventStats"][eventJsonIndex][JSON_ADID].AsInt = adID;
					eventJson["eventStats"][eventJsonIndex][JSON_SCENE_ID].AsInt = sceneID;
					eventJson["eventStats"][eventJsonIndex][JSON_REQUEST].AsInt = requestCount;
					eventJson["eventStats"][eventJsonIndex][JSON_IMPRESSION].AsInt = impressionCount;
					eventJson["eventStats"][eventJsonIndex][JSON_CLICK].AsInt = clickCount;
					eventJson["eventStats"][eventJsonIndex][JSON_SCENE_SESSION].AsInt = 1;
					eventJson["eventStats"][eventJsonIndex][JSON_FAILOVER].AsInt = 0;
					eventJsonIndex++;
				}

				// requestTag + 0(Not scenesession) + 1(Is fail-over)
				requestCount = PlayerPrefs.GetInt(requestTag + "0" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "1", 0);
				impressionCount = PlayerPrefs.GetInt(impressionTag + "0" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "1", 0);
				clickCount = PlayerPrefs.GetInt(clickTag + "0" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "1", 0);
				if(impressionCount > 0 || requestCount > 0 || clickCount > 0)
				{
					eventJson["eventStats"][eventJsonIndex][JSON_ADID].AsInt = adID;
					eventJson["eventStats"][eventJsonIndex][JSON_SCENE_ID].AsInt = sceneID;
					eventJson["eventStats"][eventJsonIndex][JSON_REQUEST].AsInt = requestCount;
					eventJson["eventStats"][eventJsonIndex][JSON_IMPRESSION].AsInt = impressionCount;
					eventJson["eventStats"][eventJsonIndex][JSON_CLICK].AsInt = clickCount;
					eventJson["eventStats"][eventJsonIndex][JSON_SCENE_SESSION].AsInt = 0;
					eventJson["eventStats"][eventJsonIndex][JSON_FAILOVER].AsInt = 1;
					eventJsonIndex++;
				}
				
				// requestTag + 1(Is scenesession) + 1(Is fail-over)
				requestCount = PlayerPrefs.GetInt(requestTag + "1" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "1", 0);
				impressionCount = PlayerPrefs.GetInt(impressionTag + "1" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "1", 0);
				clickCount = PlayerPrefs.GetInt(clickTag + "1" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "1", 0);
				if(impressionCount > 0 || requestCount > 0 || clickCount > 0)
				{
					eventJson["eventStats"][eventJsonIndex][JSON_ADID].AsInt = adID;
					eventJson["eventStats"][eventJsonIndex][JSON_SCENE_ID].AsInt = sceneID;
					eventJson["eventStats"][eventJsonIndex][JSON_REQUEST].AsInt = requestCount;
					eventJson["eventStats"][eventJsonIndex][JSON_IMPRESSION].AsInt = impressionCount;
					eventJson["eventStats"][eventJsonIndex][JSON_CLICK].AsInt = clickCount;
					eventJson["eventStats"][eventJsonIndex][JSON_SCENE_SESSION].AsInt = 1;
					eventJson["eventStats"][eventJsonIndex][JSON_FAILOVER].AsInt = 1;
					eventJsonIndex++;
				}
			}
		}
		return eventJson;
	}
	
	/// <summary>
	/// Writes 0 to all twelve keys (three event kinds by four flag combinations) for every network
	/// and placeholder value. The keys stay present with value 0 rather than being deleted, and any
	/// counts saved before this call are lost even if they were never reported.
	/// </summary>
	public static void resetAllQueueEventStats()
	{
		foreach (int adID in Enum.GetValues(typeof(AdNetworkName)))
		{
			foreach(int sceneID in Enum.GetValues(typeof(PlaceholderName)))
			{
				string requestTag = TAG_REQUEST + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + adID + TAG_SEPARATOR + TAG_SCENE_ID + TAG_SEPARATOR + sceneID + TAG_SEPARATOR + TAG_SCENE_SESSION + TAG_SEPARATOR;
				string impressionTag = TAG_IMPRESSION + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + adID + TAG_SEPARATOR + TAG_SCENE_ID + TAG_SEPARATOR + sceneID + TAG_SEPARATOR + TAG_SCENE_SESSION + TAG_SEPARATOR;
				string clickTag = TAG_CLICK + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + adID + TAG_SEPARATOR + TAG_SCENE_ID + TAG_SEPARATOR + sceneID + TAG_SEPARATOR + TAG_SCENE_SESSION + TAG_SEPARATOR;
				
				PlayerPrefs.SetInt(requestTag + "0" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "0", 0);
				PlayerPrefs.SetInt(impressionTag + "0" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "0", 0);
				PlayerPrefs.SetInt(clickTag + "0" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "0", 0);
				
				PlayerPrefs.SetInt(requestTag + "0" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "1", 0);
				PlayerPrefs.SetInt(impressionTag + "0" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "1", 0);
				PlayerPrefs.SetInt(clickTag + "0" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "1", 0);
				
				PlayerPrefs.SetInt(requestTag + "1" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "0", 0);
				PlayerPrefs.SetInt(impressionTag + "1" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "0", 0);
				PlayerPrefs.SetInt(clickTag + "1" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "0", 0);
				
				PlayerPrefs.SetInt(requestTag + "1" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "1", 0);
				PlayerPrefs.SetInt(impressionTag + "1" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "1", 0);
				PlayerPrefs.SetInt(clickTag + "1" + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + "1", 0);
			}
		}
	}
	
	/// <summary>
	/// Takes a snapshot from getQueueEventStats and subtracts each entry's counts from the live
	/// counters, so events saved after the snapshot remain. Example: a snapshot with request 5,
	/// then two more requests saved, leaves counter 7 at 2.
	/// </summary>
	public static void resetQueueEventStats(JSONClass strJson)
	{
		for(int i=0; i<strJson["eventStats"].Count; i++)
		{
			// The adID node is converted to its text, which for a value written with AsInt is its
			// decimal form, matching the digits the save methods put in the key.
			string requestTag = TAG_REQUEST + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (string)strJson["eventStats"][i][JSON_ADID] + TAG_SEPARATOR + TAG_SCENE_ID + TAG_SEPARATOR + strJson["eventStats"][i][JSON_SCENE_ID].AsInt + TAG_SEPARATOR + TAG_SCENE_SESSION + TAG_SEPARATOR + strJson["eventStats"][i][JSON_SCENE_SESSION].AsInt + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + strJson["eventStats"][i][JSON_FAILOVER].AsInt;
			string impressionTag = TAG_IMPRESSION + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (string)strJson["eventStats"][i][JSON_ADID] + TAG_SEPARATOR + TAG_SCENE_ID + TAG_SEPARATOR + strJson["eventStats"][i][JSON_SCENE_ID].AsInt + TAG_SEPARATOR + TAG_SCENE_SESSION + TAG_SEPARATOR + strJson["eventStats"][i][JSON_SCENE_SESSION].AsInt + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + strJson["eventStats"][i][JSON_FAILOVER].AsInt;
			string clickTag = TAG_CLICK + TAG_SEPARATOR + TAG_NETWORK_TYPE + TAG_SEPARATOR + (string)strJson["eventStats"][i][JSON_ADID] + TAG_SEPARATOR + TAG_SCENE_ID + TAG_SEPARATOR + strJson["eventStats"][i][JSON_SCENE_ID].AsInt + TAG_SEPARATOR + TAG_SCENE_SESSION + TAG_SEPARATOR + strJson["eventStats"][i][JSON_SCENE_SESSION].AsInt + TAG_SEPARATOR + TAG_ISFAILOVER + TAG_SEPARATOR + strJson["eventStats"][i][JSON_FAILOVER].AsInt;

			int requestCount = PlayerPrefs.GetInt(requestTag, 0);
			int impressionCount = PlayerPrefs.GetInt(impressionTag, 0);
			int clickCount = PlayerPrefs.GetInt(clickTag, 0);

			// Counters at 0 or below are left untouched; only positive counters have the snapshot
			// value subtracted.
			if(requestCount > 0)
			{
				PlayerPrefs.SetInt(requestTag, requestCount - strJson["eventStats"][i][JSON_REQUEST].AsInt);
			}
			if(impressionCount > 0)
			{
				PlayerPrefs.SetInt(impressionTag, impressionCount - strJson["eventStats"][i][JSON_IMPRESSION].AsInt);
			}
			if(clickCount > 0)
			{
				PlayerPrefs.SetInt(clickTag, clickCount - strJson["eventStats"][i][JSON_CLICK].AsInt);
			}
		}
	}
	
	/// <summary>
	/// Encodes text as UTF-8, gzips it into memory and returns the compressed bytes as Base64.
	/// </summary>
	public static string CompressJson(string text)
	{
		string compressedString;
		byte[] rawData = Encoding.UTF8.GetBytes(text);
		
		System.IO.MemoryStream ms = new System.IO.MemoryStream();
		// leaveOpen is true so the memory stream survives disposal of the gzip stream; that
		// disposal flushes the last compressed block, which is why the bytes are read only after
		// the using block ends.
		using (GZipStream compressedzipStream = new GZipStream(ms, CompressionMode.Compress, true))
		{
			compressedzipStream.Write(rawData, 0, rawData.Length);
		}
		// Rewinds so the whole compressed buffer can be copied out of the stream.
		ms.Position = 0;
		byte[] compressedData = new byte[ms.Length];
		ms.Read(compressedData, 0, compressedData.Length);
		compressedString = Convert.ToBase64String(compressedData);
		
		return compressedString;
	}
	
	/// <summary>
	/// Base64-decodes the input, puts the eight bytes below in front of it and gunzips the combined
	/// stream into a string. Invalid Base64 throws a FormatException, and a null argument fails at
	/// Trim.
	/// </summary>
	public static string UnZip(string compressedText)
	{
		// Trim drops surrounding whitespace or newlines before decoding.
		byte[] bytArray = Convert.FromBase64String(compressedText.Trim());
		
		String result = string.Empty;
		
		using (var ms = new MemoryStream())
		{
			//The first eight bytes are a gzip header prepended to the data.
			ms.Write(new byte[8] { 0x1f, 0x8b, 0x08, 0x00, 0x00, 0x00, 0x00, 0x00 }, 0, 8);
			ms.Write(bytArray, 0, bytArray.Length);
			// Rewinds so decompression starts at the prepended bytes rather than the end of the
			// stream.
			ms.Position = 0;
			using (var zip = new GZipStream(ms, CompressionMode.Decompress))
			{
				// StreamReader decodes the output as UTF-8 unless a byte order mark says
				// otherwise.
				using (StreamReader outFile = new StreamReader(zip))
				{
					result = outFile.ReadToEnd();
				}
			}
		}
		return result;
	}
	
	/// <summary>
	/// Turns plain Base64 into ASCII text; bytes above 127 each become '?', and unlike UnZip the
	/// input is not trimmed first.
	/// </summary>
	public static string DecodeFrom64(string encodedData)
	{
		byte[] encodedDataAsBytes = System.Convert.FromBase64String(encodedData);
		string returnValue = System.Text.Encoding.ASCII.GetString(encodedDataAsBytes);
		return returnValue;
	}
	
	/// <summary>
	/// Checks, for each AdNetworkName value, whether its wrapper class can be found by name through
	/// reflection. Returns an ArrayList whose element 0 is a List&lt;int&gt; of values from
	/// exileAdNetworkList that are not available, and whose element 1 is a JSONClass
	/// {"appAdnetwork":[{adID, isAdavailable:1}, ...]} of the available ones. Example:
	/// exileAdNetworkList [7, 7, 9] with 9 available and 7 missing gives [7] and a JSON entry for
	/// 9.
	/// </summary>
	public static ArrayList getIntegratedAdNetworksList(List<int> exileAdNetworkList) 
	{	
		// Duplicates are removed, so a repeated value is reported at most once; a null list throws
		// here.
		int[] exceptionList = exileAdNetworkList.ToArray().Distinct().ToArray();
		
		List<int> overFlowAdNetworksIndexList = new List<int>();
		JSONClass appAdnTemp = new JSONClass();
		int index = 0;
		// Values without a case below keep isAdnetworkAvalable false.
		foreach(AdNetworkName adNetTemp in Enum.GetValues(typeof(AdNetworkName)))
		{
			bool isAdnetworkAvalable = false;
			switch (adNetTemp)
			{
			case AdNetworkName.ADMOBINTERSTITIAL :
				// Type.GetType with a bare name looks only in the calling assembly and mscorlib,
				// so a wrapper class compiled into another assembly counts as unavailable. The
				// variable declared in this case is in scope for the whole switch block, which is
				// why later cases assign it without declaring it.
				Type type = Type.GetType("CAAdmobInterstitial");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.ADMOBREWARDEDVIDEO :
				type = Type.GetType("CAAdmobRewardedVideo");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.ADMOBBANNER :
				type = Type.GetType("CAAdmobBannerAd");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.ADMOBNATIVEAD :
				type = Type.GetType("CAAdmobNative");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.CONSOLIADS :
				type = Type.GetType("CAInterstitial");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.CONSOLIADSREWARDEDVIDEO :
				type = Type.GetType("CARewardedVideo");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.UNITYADS:
				type = Type.GetType("CAUnityAds");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.UNITYADSREWARDEDVIDEO:
				type = Type.GetType("CAUnityAdsRewardedVideo");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.SUPERSONICINTERSTITIAL :
				type = Type.GetType("CASupersonicInterstitial");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.SUPERSONICOFFERWALL :
				type = Type.GetType("CASupersonicOfferwall");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.SUPERSONICREWARDEDVIDEO :
				type = Type.GetType("CASupersonicRewardedVideo");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.APPLOVININTERSTITIAL :
				type = Type.GetType("CAApplovinInterstitial");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.APPLOVINREWARDEDVIDEO :
				type = Type.GetType("CAApplovinRewardedVideo");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.APPLOVINBANNER :
				type = Type.GetType("CAApplovinBannerAd");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.CHARTBOOST :
				type = Type.GetType("CAChartBoost");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.CHARTBOOSTREWARDEDVIDEO :
				type = Type.GetType("CAChartBoostRewardedVideo");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.CHARTBOOSTMOREAPPS :
				type = Type.GetType("CAChartBoostMoreApps");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.REVMOBFULLSCREEN :
				type = Type.GetType("CARevmobFullScreen");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.REVMOBVIDEO :
				type = Type.GetType("CARevmobVideo");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.REVMOBREWARDEDVIDEO :
				type = Type.GetType("CARevmobRewardedVideo");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.ADCOLONY :
				type = Type.GetType("CAAdColonyInterstitial");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.ADCOLONYREWARDEDVIDEO :
				type = Type.GetType("CAAdColonyRewardedVideo");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.TAPJOYADS :
				type = Type.GetType("CATapJoyAds");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.LEADBOLTINTERSTITIAL :
				type = Type.GetType("CALeadboltInterstitial");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.LEADBOLTREWARDEDVIDEO :
				type = Type.GetType("CALeadboltRewardedVideo");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.HEYZAPINTERSTITIAL :
				type = Type.GetType("CAHeyzapInterstitial");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.HEYZAPVIDEO :
				type = Type.GetType("CAHeyzapVideo");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.VUNGLEADS :
				type = Type.GetType("CAVungleAds");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.MOBVISTAINTERSTITIAL :
				type = Type.GetType("CAMVInterstitial");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.MOBVISTAREWARDEDVIDEO :
				type = Type.GetType("CAMVRewardedVideo");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.FACEBOOKINTERSTITIAL :
				type = Type.GetType("CAFacebookInterstitial");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.FACEBOOKREWARDEDVIDEO :
				type = Type.GetType("CAFacebookRewardedVideo");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.FACEBOOKBANNER :
				type = Type.GetType("CAFacebookBannerAd");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.FACEBOOKNATIVE :
				type = Type.GetType("CAFacebookNative");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.STARTAPPINTERSTITIAL :
				type = Type.GetType("CAStartAppInterstitial");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.STARTAPPREWARDEDVIDEO :
				type = Type.GetType("CAStartAppRewardedVideo");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.KIDOZINTERSTITIAL :
				type = Type.GetType("CAKidozInterstitial");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.KIDOZREWARDEDVIDEO :
				type = Type.GetType("CAKidozRewardedVideo");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.MOPUBINTERSTITIAL :
				type = Type.GetType("CAMopubInterstitial");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.MOPUBREWARDEDVIDEO :
				type = Type.GetType("CAMopubRewardedVideo");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.INMOBIINTERSTITIAL :
				type = Type.GetType("CAInmobiInterstitial");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.INMOBIREWARDEDVIDEO :
				type = Type.GetType("CAInmobiRewardedVideo");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.MOBFOXINTERSTITIAL :
				type = Type.GetType("CAMobfoxInterstitial");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.MOBFOXREWARDEDVIDEO :
				type = Type.GetType("CAMobfoxRewardedVideo");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.MYTARGETINTERSTITIAL :
				type = Type.GetType("CAMyTargetInterstitial");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.OGURYINTERSTITIAL :
				type = Type.GetType("CAOguryInterstitial");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.OGURYREWARDEDVIDEO :
				type = Type.GetType("CAOguryRewardedVideo");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.INMOBIBANNERAD :
				type = Type.GetType("CAInmobiBannerAd");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			case AdNetworkName.MYTARGETBANNERAD :
				type = Type.GetType("CAMyTargetBannerAd");
				if(type != null)
				isAdnetworkAvalable = true;
				break;
			}
			// index counts only available networks, so the JSON array is dense. An available
			// network is listed even if it appears in exileAdNetworkList; only missing ones from
			// that list go to the first result.
			if (isAdnetworkAvalable)
			{
				appAdnTemp["appAdnetwork"][index][JSON_ADID].AsInt = (int)adNetTemp;
				appAdnTemp["appAdnetwork"][index]["isAdavailable"].AsInt = 1;
				index++;
			}
			else if(exceptionList.Contains((int)adNetTemp))
			{
				overFlowAdNetworksIndexList.Add((int)adNetTemp);
			}
		}
		// Callers read the result by position: element 0 is the list, element 1 is the JSON.
		ArrayList returnValue = new ArrayList();
		returnValue.Add(overFlowAdNetworksIndexList);
		returnValue.Add(appAdnTemp);
		return returnValue;
	}
}
