/*
 * Drives ObveRia's start-up and its AdMob adapters through the GoogleMobileAds API and checks the
 * results mainly through the shared Log and PlayerPrefs. StartAds builds a fully configured
 * ObveRia, activates it and steps frames. Adapters then reads its private adNetworks array so the
 * tests can reach the adapters by index: 0 interstitial, 1 rewarded, 2 native and 3 banner, as the
 * assertions use them. The remaining tests call CAAdnetworkUtils statics directly, covering the
 * PlayerPrefs counters and their JSON report, the gzip and base64 helpers, and the integrated
 * networks list.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using SimpleJSON;
using UnityEngine;
using Xunit;

/// <summary>
/// ObveRia's start, the four AdMob adapters, counters, compression, the integrated networks list
/// and the advertising ID.
/// </summary>
public class AdLayerTests : TestBase
{
	/// <summary>
	/// All fields are set before SetActive(true) so that start-up sees them. Six frames are stepped
	/// so that every load asserted afterwards has already happened.
	/// </summary>
	private static ObveRia StartAds(string interstitialID = "interstitial-unit")
	{
		ObveRia ads = Make<ObveRia>("ObveRia");
		ads.admobAppID = "app-id";
		ads.admobInterstitialID = interstitialID;
		ads.admobRewardedVideoID = "rewarded-unit";
		ads.admobNativeID = "native-unit";
		ads.admobBannerID = "banner-unit";
		ads.bannerDetails.enabled = true;
		ads.bannerDetails.position = BannerPosition.BottomLeft;
		ads.bannerDetails.size = BannerSize.MediumRectangle;
		ads.nativeAdImage1 = "NativeImage1";
		ads.nativeAdImage2 = "NativeImage2";
		// These renderers carry the names given in nativeAdImage1 and nativeAdImage2; the native
		// ad's textures are later looked up on them by those names.
		new GameObject("NativeImage1").AddComponent<Renderer>();
		new GameObject("NativeImage2").AddComponent<Renderer>();
		ads.gameObject.SetActive(true);
		Frames(6);
		return ads;
	}

	private static AdNetwork[] Adapters(ObveRia ads)
	{
		// Reflection on the private field adNetworks means a rename breaks these tests at run
		// time, not at compile time.
		return (AdNetwork[])typeof(ObveRia).GetField("adNetworks", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(ads);
	}

	[Fact]
	public void StartInitializesOnceAndLoadsEveryFormat()
	{
		AdNetwork[] adapters = Adapters(StartAds());

		// Exactly one initialize line must appear, so start-up may not initialize MobileAds again
		// for each format.
		Assert.Equal(1, Count(Log, "MobileAds initialized with app ID app-id"));
		Assert.Contains("onAdLoadSuccess: ADMOBINTERSTITIAL INTERSTITIAL", Log);
		Assert.Contains("onAdLoadSuccess: ADMOBREWARDEDVIDEO REWARDED", Log);
		Assert.Contains("onAdLoadSuccess: ADMOBNATIVEAD NATIVE", Log);
		// The interstitial's availability check takes a placeholder, while the rewarded one takes
		// none.
		Assert.True(adapters[0].isAdAvailable(PlaceholderName.None));
		Assert.True(adapters[1].isAdAvailable());
		Assert.Contains("BannerView MediumRectangle at BottomLeft", Log);
		adapters[3].hideBanner();
		Assert.Contains("BannerView destroyed", Log);

		Renderer image1 = GameObject.Find("NativeImage1").GetComponent<Renderer>();
		Assert.Equal("Image1", image1.material.mainTexture.name);
		Assert.Equal("Image2", GameObject.Find("NativeImage2").GetComponent<Renderer>().material.mainTexture.name);
		// Once the native ad's images have been applied, the native adapter no longer reports an
		// ad as available.
		Assert.False(adapters[2].isAdAvailable());
		// After the texture is cleared and one more frame runs, it must stay null, which shows the
		// images are applied once and not every frame.
		image1.material.mainTexture = null;
		Frames(1);
		Assert.Null(image1.material.mainTexture);
	}

	[Fact]
	public void EmptyAdUnitFailsAndNetworkErrorIsIgnored()
	{
		// An empty unit ID makes the first load fail at start-up and leaves the state Failed.
		AdNetwork interstitial = Adapters(StartAds(""))[0];
		Assert.Equal(RequestState.Failed, interstitial.isAdLoaded);
		Assert.Contains("onAdLoadFailed: ADMOBINTERSTITIAL INTERSTITIAL", Log);
		Assert.False(interstitial.isAdAvailable(PlaceholderName.None));

		// requestAd moves the state to Requested; a "Network Error" failure event then leaves it
		// there and logs no second onAdLoadFailed.
		interstitial.requestAd();
		((CAAdmobInterstitial)interstitial).HandleInterstitialFailedToLoad(null, new AdFailedToLoadEventArgs { Message = "Network Error" });
		Assert.Equal(RequestState.Requested, interstitial.isAdLoaded);
		Assert.Equal(1, Count(Log, "onAdLoadFailed"));
	}

	[Theory]
	[InlineData(true, "color_bg")]
	[InlineData(false, "npa")]
	public void ConsentAndChildDirectedShapeTheRequest(bool consent, string extra)
	{
		// The component is added without configuring ObveRia; only ChildDirected and the consent
		// flag feed createAdRequest.
		ObveRia ads = new GameObject("ObveRia").AddComponent<ObveRia>();
		ads.ChildDirected = true;
		CAAdmob.Instance.setUserConsent(consent);

		AdRequest request = CAAdmob.Instance.createAdRequest();

		// With consent the only extra is "color_bg"; without consent it is "npa". The
		// child-directed tag is set in both cases.
		Assert.Equal(new[] { extra }, request.Extras.Keys.ToArray());
		Assert.True(request.TagForChildDirectedTreatment);
	}

	[Fact]
	public void WatchedAdsReachTheirCallbacks()
	{
		AdNetwork[] adapters = Adapters(StartAds());
		int shown = 0;
		// The handler is removed right after Show, so the interstitial events later in the test
		// cannot raise shown above 1.
		ObveRia.RewardedVideoAdShown count = () => shown++;
		ObveRia.onRewardedVideoAdShownEvent += count;
		RewardBasedVideoAd.Instance.Show();
		ObveRia.onRewardedVideoAdShownEvent -= count;
		Assert.Equal(1, shown);
		Assert.Contains("onRewardedVideoAdCompleted: ADMOBREWARDEDVIDEO", Log);
		Assert.Contains("onAdClosed: ADMOBREWARDEDVIDEO REWARDED", Log);
		// A watched rewarded video is no longer available.
		Assert.False(adapters[1].isAdAvailable());

		CAAdmobInterstitial interstitial = (CAAdmobInterstitial)adapters[0];
		((InterstitialAd)typeof(CAAdmobInterstitial).GetField("interstitial", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(interstitial)).Show();
		// The left-application handler is what logs the click.
		interstitial.HandleInterstitialLeftApplication(null, null);
		Assert.Contains("onAdShowSuccess: ADMOBINTERSTITIAL INTERSTITIAL", Log);
		Assert.Contains("onAdClosed: ADMOBINTERSTITIAL INTERSTITIAL", Log);
		Assert.Contains("onAdClick: ADMOBINTERSTITIAL INTERSTITIAL", Log);
		Assert.Equal(1, shown);
	}

	[Fact]
	public void CountersAreSavedReportedAndReset()
	{
		// The keys below show ADMOBNATIVEAD as 3 and MainMenu as 1. Each key is a prefix (Req, Imp
		// or Clk) followed by network, scene, SS (the bool passed in, as 1 or 0) and FO
		// (isFailOver, as 1 or 0).
		CAAdmobRewardedVideo network = new CAAdmobRewardedVideo { networkName = AdNetworkName.ADMOBNATIVEAD, shownForPlaceholder = PlaceholderName.MainMenu };
		for (int i = 0; i < 7; i++)
		{
			CAAdnetworkUtils.saveAdNetworkRequest(network, true);
		}
		CAAdnetworkUtils.saveAdNetworkImpression(network, true);
		network.isFailOver = true;
		CAAdnetworkUtils.saveAdNetworkClick(network, false);
		// Seven requests and one impression share SS 1 and FO 0. The click is saved with SS 0 and
		// FO 1, so it lands under a different suffix.
		Assert.Equal(7, PlayerPrefs.GetInt("Req_AdNetworkType_3_SceneType_1_SS_1_FO_0"));
		Assert.Equal(1, PlayerPrefs.GetInt("Imp_AdNetworkType_3_SceneType_1_SS_1_FO_0"));
		Assert.Equal(1, PlayerPrefs.GetInt("Clk_AdNetworkType_3_SceneType_1_SS_0_FO_1"));

		JSONClass report = CAAdnetworkUtils.getQueueEventStats();
		// The report has one row per suffix: first the session row {3, 1, 7, 1, 0, 1, 0}, then the
		// failover click row.
		Assert.Equal(2, report["eventStats"].Count);
		JSONNode sessionRow = report["eventStats"][0];
		Assert.Equal(new[] { 3, 1, 7, 1, 0, 1, 0 }, new[] { "adID", "sceneID", "request", "impression", "click", "scenesession", "failover" }.Select(key => sessionRow[key].AsInt));
		Assert.Equal(1, report["eventStats"][1]["failover"].AsInt);
		Assert.Equal(0, report["eventStats"][1]["scenesession"].AsInt);

		// Reset subtracts the reported counts rather than zeroing them. Reporting 5 of the 7
		// requests leaves 2, and the click row's 1 drops to 0.
		report["eventStats"][0]["request"].AsInt = 5;
		CAAdnetworkUtils.resetQueueEventStats(report);
		Assert.Equal(2, PlayerPrefs.GetInt("Req_AdNetworkType_3_SceneType_1_SS_1_FO_0"));
		Assert.Equal(0, PlayerPrefs.GetInt("Clk_AdNetworkType_3_SceneType_1_SS_0_FO_1"));
		// A report without eventStats changes no counter.
		CAAdnetworkUtils.resetQueueEventStats(new JSONClass());
		Assert.Equal(2, PlayerPrefs.GetInt("Req_AdNetworkType_3_SceneType_1_SS_1_FO_0"));

		CAAdnetworkUtils.resetAllQueueEventStats();
		Assert.Equal(0, PlayerPrefs.GetInt("Req_AdNetworkType_3_SceneType_1_SS_1_FO_0"));
		Assert.Equal(0, CAAdnetworkUtils.getQueueEventStats().Count);
	}

	[Fact]
	public void CompressionRoundTripsThroughGzipAndBase64()
	{
		string json = "{\"package\":\"com.example.shooter\",\"adType\":1}";
		byte[] compressed = System.Convert.FromBase64String(CAAdnetworkUtils.CompressJson(json));
		Assert.Equal(json, new StreamReader(new GZipStream(new MemoryStream(compressed), CompressionMode.Decompress)).ReadToEnd());
		// UnZip is handed the compressed bytes minus their first 8, wrapped in a leading space and
		// a trailing newline, and must still return the JSON.
		Assert.Equal(json, CAAdnetworkUtils.UnZip(" " + System.Convert.ToBase64String(compressed.Skip(8).ToArray()) + "\n"));

		// The fourth byte is above 0x7F and comes back as "?".
		Assert.Equal("caf?", CAAdnetworkUtils.DecodeFrom64(System.Convert.ToBase64String(new byte[] { 0x63, 0x61, 0x66, 0xE9 })));
	}

	[Fact]
	public void IntegratedNetworksAreTheFourAdMobAdapters()
	{
		// result[0] keeps the IDs outside 0 to 3, with duplicates removed and order kept: {0, 6,
		// 6, 14, 3} gives {6, 14}.
		ArrayList result = CAAdnetworkUtils.getIntegratedAdNetworksList(new List<int> { 0, 6, 6, 14, 3 });

		Assert.Equal(new List<int> { 6, 14 }, (List<int>)result[0]);
		JSONClass found = (JSONClass)result[1];
		// result[1] lists adIDs 0 to 3, each marked as available.
		Assert.Equal(4, found["appAdnetwork"].Count);
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal(i, found["appAdnetwork"][i]["adID"].AsInt);
			Assert.Equal(1, found["appAdnetwork"][i]["isAdavailable"].AsInt);
		}
	}

	[Fact]
	public void AdvertisingIdCannotReachThePluginHere()
	{
		// init returns false in this environment.
		Assert.False(AdvertisementIdentifierWrapper.init("ObveRia"));
	}
}
