// Stand-ins for the ad SDKs: Google Mobile Ads interstitials (load at once, print when shown),
// AppLovin and Vungle rewarded videos (a show plays to its end and reports it the way the SDK
// does: AppLovin through SendMessage to the listener object, Vungle through its event).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api {

	public class AdSize { }

	public class AdRequest {
		public class Builder {
			public AdRequest Build() => new AdRequest();
		}
	}

	public class InterstitialAd {
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
		public void LoadAd(AdRequest request) => loaded = true;
		public bool IsLoaded() => loaded;

		public void Show() {
			Engine.Log("[ads] interstitial " + adUnitId + " shown");
			loaded = false;
		}

		public void Destroy() => loaded = false;
	}
}

public static class AppLovin {
	static string listener;
	static bool loaded;

	public static void SetSdkKey(string key) { }
	public static void InitializeSdk() { }
	public static void SetUnityAdListener(string gameObjectName) => listener = gameObjectName;
	public static bool IsIncentInterstitialReady() => loaded;
	public static void LoadRewardedInterstitial() => loaded = true;

	public static void ShowRewardedInterstitial() {
		loaded = false;
		Engine.Log("[ads] AppLovin rewarded video played to its end");
		GameObject target = GameObject.Find(listener);
		target?.SendMessage("onAppLovinEventReceived", "REWARDAPPROVEDINFO");
		target?.SendMessage("onAppLovinEventReceived", "HIDDENREWARDED");
	}
}

public class AdFinishedEventArgs : EventArgs {
	public bool IsCompletedView { get; set; }
}

public static class Vungle {
	public static event Action<AdFinishedEventArgs> onAdFinishedEvent;

	internal static void Reset() => onAdFinishedEvent = null;

	public static void init(string androidAppId, string iosAppId, string windowsAppId) { }

	public static void playAdWithOptions(Dictionary<string, object> options) {
		Engine.Log("[ads] Vungle video played to its end");
		onAdFinishedEvent?.Invoke(new AdFinishedEventArgs { IsCompletedView = true });
	}
}
