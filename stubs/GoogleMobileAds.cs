// Stand-in for the Google Mobile Ads plug-in: no ad network is reached. An ad with an ad unit id loads at once
// when asked (one without an id fails to load), shows and, but for a banner, closes at once, raising the events
// that the scripts listen to; each step is printed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight }
	public class AdSize { public static readonly AdSize Banner = new AdSize(); }
	public class AdRequest { public class Builder { public AdRequest Build() => new AdRequest(); } }
	public class AdFailedToLoadEventArgs : EventArgs { public string Message; }
	public class Reward : EventArgs { public string Type; public double Amount; }

	public abstract class Ad
	{
		public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
		public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
		public event EventHandler<Reward> OnAdRewarded;
		protected string adUnitId, label;
		bool loaded;

		protected void Load()
		{
			loaded = !string.IsNullOrEmpty(adUnitId);
			Debug.Log("AdMob " + label + (loaded ? ": loaded" : ": failed to load"));
			if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
			else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no ad unit id" });
		}

		public bool IsLoaded() => loaded;
		public void Destroy() => Debug.Log("AdMob " + label + ": destroyed");

		public void Show()
		{
			Debug.Log("AdMob " + label + ": shown");
			if (this is BannerView) return;
			loaded = false;
			OnAdOpening?.Invoke(this, EventArgs.Empty);
			OnAdStarted?.Invoke(this, EventArgs.Empty);
			OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
			Debug.Log("AdMob " + label + ": closed");
			OnAdClosed?.Invoke(this, EventArgs.Empty);
		}
	}

	public class BannerView : Ad
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition adPosition) { this.adUnitId = adUnitId; label = "banner at " + adPosition; }
		public void LoadAd(AdRequest request) => Load();
		public void Hide() => Debug.Log("AdMob " + label + ": hidden");
	}

	public class InterstitialAd : Ad
	{
		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; label = "interstitial"; }
		public void LoadAd(AdRequest request) => Load();
	}

	public class RewardBasedVideoAd : Ad
	{
		public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd { label = "rewarded video" };
		public void LoadAd(AdRequest request, string adUnitId) { this.adUnitId = adUnitId; Load(); }
	}
}
