// Stand-ins for the ad networks' plug-ins (ad services): Nend's interstitial, Tapjoy's and AdStir's
// videos. Every request is filled; a loaded video shown "plays" at once and reports completion to
// AdsController; one not loaded does nothing.
using System;
using UnityEngine;

namespace NendUnityPlugin.AD {

	public class NendAdInterstitial {
		public static readonly NendAdInterstitial Instance = new NendAdInterstitial ();

		public void Load (string apiKey, string spotId) { Console.WriteLine ("[ad] nend interstitial loaded"); }

		public void Show () { Console.WriteLine ("[ad] nend interstitial shown"); }
	}
}

namespace Tapjoy { }

public static class TapjoyIntegration {
	public static bool videoLoaded;

	public static void Init () { Console.WriteLine ("[ad] tapjoy connected"); }

	public static void LoadContent_video () { videoLoaded = true; }

	public static void showContent_video () {
		if (videoLoaded) {
			videoLoaded = false;
			AdStirIntegration.Played ("tapjoy");
		}
	}
}

public class AdStirIntegration : MonoBehaviour {
	public static AdStirIntegration instance;
	public bool videoLoaded;

	void Awake () { instance = this; }

	void Start () { Load (); }

	public void Load () { videoLoaded = true; }

	public void Show () {
		if (videoLoaded) {
			videoLoaded = false;
			Played ("adstir");
		}
	}

	internal static void Played (string network) {
		Console.WriteLine ("[ad] " + network + " video played");
		AdsController.instance.checkShowAuthenticity = false;
		AdsController.instance.VideoAdsComplete ();
	}
}
