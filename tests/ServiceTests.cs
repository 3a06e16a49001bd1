/*
 * Exercises the ads, sharing and comeback notifications through the running game, reading results
 * from what gets printed to the console. Muted reads the BGM source's mute flag, which is set
 * while a video ad holds the music. UnloadVideos clears the loaded flags of two video networks so
 * that a show request cannot start on them.
 */
using System.IO;
using System.Linq;
using Area730.Notifications;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ServiceTests {

	static bool Muted { get { return BGMManager.instance.GetComponent<AudioSource> ().mute; } }

	static void UnloadVideos () {
		TapjoyIntegration.videoLoaded = false;
		if (AdStirIntegration.instance) AdStirIntegration.instance.videoLoaded = false;
	}

	[Fact]
	public void AdsUseTheServerSettingsOrDefaultsAfterThreeSeconds () {
		// Without server settings the ads use defaults after three seconds. Nothing is loaded at
		// 2.5 seconds, and the nend interstitial is loaded one second later.
		Play.Start (server: false, seconds: 2.5f);
		Assert.DoesNotContain ("nend interstitial loaded", Play.Output);
		Play.Run (1);
		Assert.Contains ("nend interstitial loaded", Play.Output);

		Play.Start ();
		Assert.Equal (new[] { 0, 1 }, AdsSettingData.loadByType (0).Select (m => m.id));
		AdsController.instance.ShowInterstitial ();
		Assert.Contains ("nend interstitial shown", Play.Output);
		AdsController.instance.ShowVideoAds ();
		Assert.Contains ("video played", Play.Output);
		Assert.False (Muted);
		Assert.False (AdsController.instance.ShowVideoFlg);

		GameObject.Find ("GoodAdReceiver").SendMessage ("StopBGM");
		Assert.True (Muted);
		GameObject.Find ("GoodAdReceiver").SendMessage ("ResumeBGM");
		Assert.False (Muted);
		AdsController.instance.HideNativeLargeWide ();
		Assert.False (AdsController.instance.NativeLargeWide.activeSelf);
		AdsController.instance.ShowNativeLargeWide ();
		Assert.True (AdsController.instance.NativeLargeWide.activeSelf);
	}

	[Fact]
	public void AVideoThatDoesNotStartFallsBackToANetworkThatHasNotFailed () {
		Play.Start ();
		// Each of the three rounds mutes the music while waiting and unmutes it within 2.5 more
		// seconds. Only round two prints 全部エラー, and round three comes after a pause and resume.
		for (int round = 1; round <= 3; round++) {
			if (round == 3) Play.Do ("pause", "resume");
			UnloadVideos ();
			int from = Play.Output.Length;
			AdsController.instance.ShowVideoAds ();
			Play.Run (10);
			Assert.True (Muted);
			Play.Run (2.5f);
			Assert.False (Muted);
			Assert.Contains ("[DialogClose] とじる", Play.Do ("look", "click DialogClose"));
			Assert.Equal (round == 2, Play.Output.Substring (from).Contains ("全部エラー"));
		}
		// No round reaches goodADSDK. The next request does, and its showInterstitialV2 appears at
		// the pause and resume that follow.
		Assert.DoesNotContain ("goodADSDK", Play.Output);
		AdsController.instance.ShowVideoAds ();
		Assert.Contains ("goodADSDK.showInterstitialV2", Play.Do ("pause", "resume"));
	}

	[Fact]
	public void SelfPromotionOpensAfterAMinuteWithoutTapsAndCloses () {
		Play.StartAt (1, 1);
		ZenroTroStartAdData.Masters = ZenroTroStartAdData.Masters.Take (1).ToArray ();
		// The tap at 50 seconds restarts the idle minute, so 50 seconds later the promotion is
		// still closed and 11 more open it.
		Play.Run (50);
		Play.Do ("click TapScreen");
		Play.Run (50);
		Assert.Null (GameObject.Find ("ZenroTroStartAd"));
		Play.Run (11);
		Image image = GameObject.Find ("AdImege").GetComponent<Image> ();
		Assert.True (image.enabled);
		Assert.NotEqual ("ad_placeholder", image.sprite.name);
		Assert.Equal (1f, GameObject.Find ("AdPanel").GetComponent<Image> ().color.a);
		Assert.Contains ("[open] https://store.example/apps/next-story", Play.Do ("click AdImege"));
		Play.Do ("click AdCloseButton");
		Play.Run (0.5f);
		Assert.Null (GameObject.Find ("ZenroTroStartAd"));

		// With AndroidEnable 0 the panel still opens, but its image stays disabled. With no
		// masters at all, nothing opens.
		ZenroTroStartAdData.Masters [0].AndroidEnable = 0;
		Play.Run (61);
		Assert.False (GameObject.Find ("AdImege").GetComponent<Image> ().enabled);
		Play.Do ("click AdCloseButton");
		ZenroTroStartAdData.Masters = new ZenroTroStartAdData [0];
		Play.Run (61);
		Assert.Null (GameObject.Find ("ZenroTroStartAd"));
	}

	[Fact]
	public void ShareSendsTheTextWithTheScreenshotAfterTheSplashLoadsAgain () {
		Play.Start (server: false);
		SceneManager.LoadScene ("Splash");
		Play.Run (1);
		UserData.instance.data.userName = "美咲";
		SceneManager.LoadScene ("Main");
		Play.Run (1);
		Assert.Equal ("美咲の物語を読んでいます。 https://store.example/apps/story", Share ());
		Assert.True (File.Exists (Application.persistentDataPath + "/screenshot.png"));
		Assert.EndsWith ("screenshot.png", SocialConnector.lastImage);

		WWW.root = Play.Server;
		// With the server, the fetched text is sent with the player's name in place of the one in
		// it, and it is cached base64 in PlayerPrefs. A cached value is sent as is.
		Assert.StartsWith ("美咲は今夜も鏡の前に立つ。", Share ());
		Assert.StartsWith ("詩織は今夜も", StringHelper.FromBase64 (PlayerPrefs.GetString ("SocialSend.Text")));

		PlayerPrefs.SetString ("SocialSend.Text", StringHelper.ToBase64 ("cached"));
		Assert.Equal ("cached", Share ());
	}

	/// <summary>
	/// Closes any open share panel first, so each call starts from the main screen.
	/// </summary>
	static string Share () {
		Play.Do ("click ShareCloseButton", "click MainShareButton");
		Play.Run (1);
		Play.Do ("click ShareSendButton");
		Play.Run (0.1f);
		return SocialConnector.lastText;
	}

	[Fact]
	public void LeavingSchedulesComebackNotificationsAndReturningCancelsThem () {
		Play.Start ();
		SceneManager.LoadScene ("Splash");
		Play.Run (0.1f);
		Assert.True (LocalNotificationManager.instance);
		UserData.instance.data.justClear = true;
		Play.Do ("pause");
		var scheduled = AndroidNotifications.scheduled;
		// With justClear set, pausing schedules 60 notifications: the first after 1000 ms, then
		// one every 259200000 ms (three days). Resume cancels them all, and the later quit
		// schedules 59.
		Assert.Equal (60, scheduled.Count);
		Assert.Equal (new object[] { "次はあなた……", 1000L }, new object[] { scheduled [0].message, scheduled [0].delay });
		Assert.Equal (new[] { "振り向いちゃダメ！！", "背後に「気配」を感じる……", "誰か……助けて……", "振り向いちゃダメ！！" }, scheduled.Skip (1).Take (4).Select (n => n.message));
		Assert.Equal (259200000L * 59, scheduled [59].delay);
		UserData.Load ();
		Assert.False (UserData.instance.data.justClear);
		Play.Do ("resume");
		Assert.Empty (scheduled);
		Play.Do ("quit");
		Assert.Equal (59, scheduled.Count);
	}
}
