using UnityEngine.Advertisements;

//The game's own ad and store helper; every interstitial is shown through Unity Ads
public class allAds {

	public const string PACKAGE_NAME = "com.sample.games.garbagetruck";
	public const string MORE_APPS_URL = "https://play.google.com/store/apps/developer?id=sample.games";
	// Set to 1 by a remove-ads purchase, which is not part of this project
	public const string GarbageTruck_REMOVE_ADS = "GarbageTruck_REMOVE_ADS";

	public static void LoadAdsInterstitial(){
		Advertisement.Initialize ("1000000"); // placeholder game id
	}

	public static void unityAds(){
		if (Advertisement.isReady ()) {
			Advertisement.Show ();
		}
	}

	public static void appLovinAd(){
		unityAds ();
	}

	public static void adMobIntWithUnity(){
		unityAds ();
	}
}
