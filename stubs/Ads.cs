// Stand-ins for the ad and analytics SDKs (AdMob, Chartboost, Leadbolt's AppTracker, Mobile Core,
// Google Analytics), which cannot be had here: each call prints one line saying what the service
// would do and keeps what a caller could see. Nothing is shown or sent.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdmobAd {
	public enum BannerAdType { SmartBanner }
	public enum AdLayout { BottomCenter }

	static AdmobAd instance;
	public bool bannerShown { get; private set; }

	public static AdmobAd Instance () {
		if (instance == null) {
			instance = new AdmobAd();
		}
		return instance;
	}

	public void LoadBannerAd (BannerAdType type, AdLayout layout) {
		bannerShown = true;
		Console.WriteLine("AdMob: " + type + " banner at " + layout);
	}

	public void DestroyBannerAd () {
		bannerShown = false;
		Console.WriteLine("AdMob: banner removed");
	}

	public void LoadInterstitialAd (bool value) {
		Console.WriteLine("AdMob: interstitial loaded");
	}
}

namespace ChartboostSDK {

	public class CBLocation {
		public static readonly CBLocation Default = new CBLocation { name = "Default" };
		string name;

		public override string ToString () {
			return name;
		}
	}

	public static class Chartboost {
		public static void showInterstitial (CBLocation location) {
			Console.WriteLine("Chartboost: interstitial shown at " + location);
		}
	}
}

/// <summary>Leadbolt's module service; a module asked for is reported cached or loaded at once.</summary>
public static class AppTrackerAndroid {
	public static Action<string> onModuleClosedEvent, onModuleLoadedEvent, onModuleCachedEvent;
	public static Action<string, string, bool> onModuleFailedEvent;

	/// <summary>
	/// The key is ignored and no session starts, unlike Leadbolt's SDK, which opens one with it.
	/// </summary>
	public static void startSession (string apiKey) {
		Console.WriteLine("AppTracker: session started");
	}

	public static void loadModuleToCache (string placement) {
		Console.WriteLine("AppTracker: caching " + placement);
		onModuleCachedEvent?.Invoke(placement);
	}

	public static void loadModule (string placement) {
		Console.WriteLine("AppTracker: showing " + placement);
		onModuleLoadedEvent?.Invoke(placement);
	}
}

public class GoogleAnalyticsV3 : MonoBehaviour {
	public List<string> screens = new List<string>();

	/// <summary>
	/// The real GoogleAnalyticsV3 sends the screen view to Google Analytics and has no screens
	/// list; here the title is only kept in that list and printed.
	/// </summary>
	public void LogScreen (string title) {
		screens.Add(title);
		Console.WriteLine("Analytics: screen " + title);
	}
}

namespace UnityAndroid {

	public interface MobilecoreCallbackListener {
		void OnConfirmation (string responseString);
	}

	public interface MobilecoreOnAdUnitEventListener {
		void OnInterstitialEvent (string eventName);
		void OnStickeezEvent (string eventName);
		void OnDirectToMarketEvent (string eventName);
	}

	public class MobilecoreUserProperties {
		internal string text = "";

		public void setAgeRange (int from, int to) {
			text += " age " + from + "-" + to;
		}

		public void setGender (int gender) {
			text += " gender " + gender;
		}
	}

	/// <summary>Reports each precached ad unit ready to the listener object by SendMessage.</summary>
	public class MobilecoreAndroid {
		static readonly Dictionary<string, string> events = new Dictionary<string, string> {
			{ "INTERSTITIAL", "OnInterstitialEvent" }, { "DIRECT_TO_MARKET", "OnDirectToMarketEvent" }, { "STICKEEZ", "OnStickeezEvent" } };
		GameObject listener;
		string[] adUnits;

		public MobilecoreAndroid (string devHash, int logLevel, GameObject listener, MobilecoreUserProperties userProperties, string[] adUnitsToPrecache) {
			this.listener = listener;
			adUnits = adUnitsToPrecache;
			Console.WriteLine("Mobile Core: set up for" + userProperties.text + ", precaching " + string.Join(", ", adUnits));
		}

		public void SetAdUnitEventListener () {
			foreach (string unit in adUnits) {
				Console.WriteLine("Mobile Core: " + unit + " AD_UNIT_READY");
				listener.SendMessage(events[unit], "AD_UNIT_READY", SendMessageOptions.DontRequireReceiver);
			}
		}

		public void ShowStickee () {
			Console.WriteLine("Mobile Core: stickee shown");
		}

		public void HideStickee () {
			Console.WriteLine("Mobile Core: stickee hidden");
		}
	}
}
