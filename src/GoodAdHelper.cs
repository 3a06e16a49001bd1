/*
 * Shows an Android interstitial ad by fetching Unity's current activity through JNI and passing it
 * to a static Java plugin method.
 */
using UnityEngine;

public class GoodAdHelper {

    private static AndroidJavaClass plugin;
    private static AndroidJavaClass unityPlayer;
    private static AndroidJavaObject activity;

    public static void LoadShowGoodAd(){
        unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        activity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        plugin = new AndroidJavaClass ("com.revolabinc.goodad.goodADSDK");
        plugin.CallStatic("showInterstitialV2",activity);
    }


}
