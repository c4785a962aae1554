// Stand-in for the Google Mobile Ads SDK (namespaces GoogleMobileAds, GoogleMobileAds.Api): there
// is no ad SDK or ad server here. A load never answers inside LoadAd: on the next engine frame an
// ad unit ID that is set loads, an empty one fails. Show() plays the part of someone watching a
// loaded ad. Nothing is drawn: a banner logs what it would show.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds
{
}

namespace GoogleMobileAds.Api
{
	public static class MobileAds
	{
		public static void Initialize(string appId)
		{
			// This stub only logs the app ID; the real SDK starts its ad services here.
			Debug.Log("MobileAds initialized with app ID " + appId);
		}
	}

	public class AdRequest
	{
		public bool? TagForChildDirectedTreatment { get; private set; }
		public Dictionary<string, string> Extras { get; } = new Dictionary<string, string>();

		public class Builder
		{
			private AdRequest request = new AdRequest();

			public Builder TagForChildDirectedTreatment(bool tag)
			{
				request.TagForChildDirectedTreatment = tag;
				return this;
			}

			public Builder AddExtra(string key, string value)
			{
				request.Extras[key] = value;
				return this;
			}

			public AdRequest Build()
			{
				return request;
			}
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs
	{
		public string Message { get; set; }
	}

	public class Reward : EventArgs
	{
		public string Type { get; set; }
		public double Amount { get; set; }
	}

	/// <summary>What every ad format shares: its load answered on the next frame.</summary>
	public class Ad
	{
		protected bool loaded;
		protected bool destroyed;
		public event EventHandler<EventArgs> OnAdLoaded;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<EventArgs> OnAdOpening;
		public event EventHandler<EventArgs> OnAdClosed;
		public event EventHandler<EventArgs> OnAdLeavingApplication;

		protected void Load(string adUnitId)
		{
			Engine.nextFrame.Add(() =>
			{
				if (destroyed)
				{
					return;
				}
				if (string.IsNullOrEmpty(adUnitId))
				{
					OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "Invalid request: missing ad unit ID" });
					return;
				}
				loaded = true;
				Loaded();
			});
		}

		protected virtual void Loaded()
		{
			OnAdLoaded?.Invoke(this, EventArgs.Empty);
		}

		protected void Opening()
		{
			loaded = false;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
		}

		protected void Closed()
		{
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded()
		{
			return loaded;
		}
	}

	public enum AdPosition
	{
		Top,
		Bottom,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
		Center
	}

	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize("Banner");
		public static readonly AdSize MediumRectangle = new AdSize("MediumRectangle");
		public static readonly AdSize IABBanner = new AdSize("IABBanner");
		public static readonly AdSize Leaderboard = new AdSize("Leaderboard");
		public static readonly AdSize SmartBanner = new AdSize("SmartBanner");
		private string name;

		private AdSize(string name)
		{
			this.name = name;
		}

		public override string ToString()
		{
			return name;
		}
	}

	public class BannerView : Ad
	{
		private string adUnitId;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			Debug.Log("BannerView " + adSize + " at " + position);
		}

		public void LoadAd(AdRequest request)
		{
			Load(adUnitId);
		}

		public void Destroy()
		{
			destroyed = true;
			Debug.Log("BannerView destroyed");
		}
	}

	public class InterstitialAd : Ad
	{
		private string adUnitId;

		public InterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Load(adUnitId);
		}

		/// <summary>For the host: someone watches the loaded ad to its end.</summary>
		public void Show()
		{
			if (loaded)
			{
				Opening();
				Closed();
			}
		}

		public void Destroy()
		{
			destroyed = true;
			loaded = false;
		}
	}

	public class RewardBasedVideoAd : Ad
	{
		private static RewardBasedVideoAd _instance = new RewardBasedVideoAd();
		public static RewardBasedVideoAd Instance { get { return _instance; } }
		public event EventHandler<EventArgs> OnAdStarted;
		public event EventHandler<Reward> OnAdRewarded;

		public void LoadAd(AdRequest request, string adUnitId)
		{
			Load(adUnitId);
		}

		/// <summary>For the host: someone watches the loaded video to its end and is rewarded.</summary>
		public void Show()
		{
			if (loaded)
			{
				Opening();
				OnAdStarted?.Invoke(this, EventArgs.Empty);
				// The reward is fixed at 1 "coins" here, while the real SDK takes the type and
				// amount from the ad unit's settings.
				OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
				Closed();
			}
		}
	}

	public class CustomNativeTemplateAd
	{
		/// <summary>Missing art: a blank texture.</summary>
		public Texture2D GetTexture2D(string assetName)
		{
			// This gives an empty texture for any asset name, unlike the real SDK, which returns
			// the served ad's image.
			return new Texture2D { name = assetName };
		}
	}

	public class CustomNativeEventArgs : EventArgs
	{
		public CustomNativeTemplateAd nativeAd { get; set; }
	}

	public class AdLoader : Ad
	{
		private string adUnitId;
		public event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

		private AdLoader(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		public void LoadAd(AdRequest request)
		{
			Load(adUnitId);
		}

		protected override void Loaded()
		{
			OnCustomNativeTemplateAdLoaded?.Invoke(this, new CustomNativeEventArgs { nativeAd = new CustomNativeTemplateAd() });
		}

		public class Builder
		{
			private string adUnitId;

			public Builder(string adUnitId)
			{
				this.adUnitId = adUnitId;
			}

			public Builder ForCustomNativeAd(string templateId)
			{
				// The template ID is ignored here, while the real SDK only loads ads of the
				// template it names.
				return this;
			}

			public AdLoader Build()
			{
				return new AdLoader(adUnitId);
			}
		}
	}
}
