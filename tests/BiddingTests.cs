/*
 * Runs RTBManager's bidding fetch over real HTTP against a local AdServer, which each test
 * instance owns and Dispose shuts down. Scene builds an ObveRia with one MainMenu scene and a
 * NetworkLayer whose fourth URL is the bidding one. Fetch starts fetchAdNetworkFromAPI for scene
 * 0, then sleeps 20 ms between Engine frames so that the HTTP work finishes much as it would in a
 * running game. State reads the first RTBScene from RTBManager's private sceneList.
 */
using System;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// The bidding fetch through NetworkLayer and real HTTP against the ad-server stand-in.
/// </summary>
public class BiddingTests : TestBase
{
	/// <summary>
	/// The server answers with networks 0 and 2 for interstitials and 1 for rewarded videos, which
	/// is what the scene lists must end up holding.
	/// </summary>
	private AdServer server = new AdServer(new[] { 0, 2 }, new[] { 1 });

	/// <summary>ObveRia with one scene, and a NetworkLayer whose bidding URL is the given one.</summary>
	private ObveRia Scene(string url)
	{
		ObveRia ads = Make<ObveRia>("ObveRia");
		ads.bundleIdentifier = "com.example.shooter";
		ads.scenes = new[] { new CAScene { placeholderName = PlaceholderName.MainMenu } };
		ads.gameObject.SetActive(true);
		// Only index 3 of serverURLs is used for bidding; the other entries are left empty.
		new GameObject("NetworkLayer").AddComponent<NetworkLayer>().serverURLs = new[] { "", "", "", url };
		return ads;
	}

	/// <summary>Steps frames at the pace of real time until the fetch ends, as a game would.</summary>
	private void Fetch(AdFormat format, float frameSeconds = 0.02f)
	{
		int ended = Count(Log, "onGetRTB");
		RTBManager.Instance.fetchAdNetworkFromAPI(0, format);
		// The loop ends once the onGetRTB count rises, or after 1000 steps, roughly 20 seconds of
		// sleeping.
		for (int i = 0; i < 1000 && Count(Log, "onGetRTB") == ended; i++)
		{
			Thread.Sleep(20);
			Engine.Step(frameSeconds);
		}
	}

	private static RequestState State(AdFormat format)
	{
		RTBScene scene = ((RTBScene[])typeof(RTBManager).GetField("sceneList", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(RTBManager.Instance))[0];
		return scene.getSceneState(format);
	}

	[Fact]
	public void FetchPutsTheServersNetworksIntoTheScene()
	{
		ObveRia ads = Scene(server.Url);

		Fetch(AdFormat.INTERSTITIAL);
		// The request body carries the format as adType, the scene's placeholder as sceneID, and
		// the bundle identifier as package.
		Assert.Equal(0, server.LastRequest["adType"].AsInt);
		Assert.Equal((int)PlaceholderName.MainMenu, server.LastRequest["sceneID"].AsInt);
		Assert.Equal("com.example.shooter", (string)server.LastRequest["package"]);
		Assert.Equal(new[] { AdNetworkNameInterstitial.ADMOBINTERSTITIAL, (AdNetworkNameInterstitial)2 }, ads.scenes[0].interstitialAndVideoDetails.networkList);
		Assert.Equal(RequestState.Completed, State(AdFormat.INTERSTITIAL));
		// A completed fetch stores the server's session token in PlayerPrefs.
		Assert.Equal("session-1", PlayerPrefs.GetString("sessionToken"));

		Fetch(AdFormat.REWARDED);
		Assert.Equal(new[] { AdNetworkNameRewardedVideo.ADMOBREWARDEDVIDEO }, ads.scenes[0].rewardedVideoDetails.networkList);
		Assert.Equal(2, server.Requests);
	}

	[Fact]
	public void AFetchUnderWaySendsNothingMore()
	{
		Scene(server.Url);
		server.DelayMilliseconds = 300;

		// Fetch's own call below comes while this 300 ms request is still Requested, so it sends
		// nothing and the server sees one request.
		RTBManager.Instance.fetchAdNetworkFromAPI(0, AdFormat.INTERSTITIAL);
		Assert.Equal(RequestState.Requested, State(AdFormat.INTERSTITIAL));
		Fetch(AdFormat.INTERSTITIAL);
		Assert.Equal(1, server.Requests);

		// Once the first fetch has ended, a new fetch sends again.
		Fetch(AdFormat.INTERSTITIAL);
		Assert.Equal(2, server.Requests);
	}

	[Theory]
	[InlineData("nothing listens", false, null)]
	[InlineData("no completed", false, "{\"message\":\"invalid package\"}")]
	[InlineData("bad gzip", true, "bm90IGd6aXA=")]
	[InlineData("slow", false, null)]
	[InlineData("no network layer", false, null)]
	public void FailedFetchesAreReportedAndRetried(string failure, bool gzip, string reply)
	{
		// Disposing the server at once leaves a URL on which nothing listens.
		AdServer closed = new AdServer(new int[0], new int[0]);
		closed.Dispose();
		Scene(failure == "nothing listens" ? closed.Url : server.Url);
		UnityEngine.Object.FindObjectOfType<NetworkLayer>().gameObject.SetActive(failure != "no network layer");
		server.Gzip = gzip;
		server.Reply = reply;
		// In the slow case, 0.5 s frames move game time on quickly while the reply is held for
		// 1500 ms; the fetch must still end as a failure.
		server.DelayMilliseconds = failure == "slow" ? 1500 : 0;

		// Each failure logs exactly one onGetRTBFail and leaves the state Failed, and the second
		// pass shows a failed scene can be fetched again.
		for (int fetches = 1; fetches <= 2; fetches++)
		{
			Fetch(AdFormat.INTERSTITIAL, failure == "slow" ? 0.5f : 0.02f);
			Assert.Equal(fetches, Count(Log, "onGetRTBFail: INTERSTITIAL 0"));
			Assert.Equal(RequestState.Failed, State(AdFormat.INTERSTITIAL));
		}
	}

	[Fact]
	public void GzipAnswerIsUnzipped()
	{
		ObveRia ads = Scene(server.Url);
		server.Gzip = true;

		Fetch(AdFormat.INTERSTITIAL);

		Assert.Equal(2, ads.scenes[0].interstitialAndVideoDetails.networkList.Length);
	}

	public override void Dispose()
	{
		server.Dispose();
		base.Dispose();
	}
}
