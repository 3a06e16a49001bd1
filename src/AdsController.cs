/*
 * Keeps one persistent ad manager alive across scenes and routes banner, interstitial, video and
 * native ad calls to the ad kind chosen from downloaded settings. Start begins downloading the
 * settings and start-ad masters, then SetUp waits briefly for the settings before creating the
 * interstitial and loading a video. ShowVideoAds mutes the BGM and starts a watchdog that switches
 * to another video kind and shows an error dialog if checkShowAuthenticity is not cleared within
 * about ten seconds. VideoAdsComplete unmutes and loads the next video. Update also spawns the
 * start-ad overlay every 60 seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System;


public class AdsController : MonoBehaviour {

	public static AdsController instance;

	int AdsKindId;
	int VideoAdsKindId;
	GameObject BannerObj;
	GameObject InterstitialObj;
	//NativeLargeWideObj
	public GameObject NativeLargeWide;
	//NativeTextOnlyObj
	public GameObject NativeTextOnly;

	public float zenroTroAdsSec = 0.0f;

	public bool zenroTroAdsBeing = false;

	bool doneSetUpBannerAndInterstitial = false;

	//動作確認用
	public bool checkShowAuthenticity = false;
	List<int> errorVideoIds = new List<int>();
	bool CheckingShowVideo = false;
	public bool LoadedAdstirVideoFrefab = false;
	public bool LoadedSmaAdVideoFrefab = false;

	bool firstResume = false;

	public bool ShowVideoFlg = false;

	/// <summary>
	/// If an object named "_AdsController" already exists, this copy destroys itself; otherwise it
	/// takes that name, becomes the static instance and survives scene loads.
	/// </summary>
	void Awake(){
		if (GameObject.Find("_AdsController")) {
			Destroy (this.gameObject);
			return;
		}
		this.name = "_AdsController";
		instance = this;
		DontDestroyOnLoad (this.gameObject);
	}

	void Start(){
		StartCoroutine (AdsSettingData.loadFromWWW ());

		StartCoroutine (ZenroTroStartAdData.LoadMasters ());

		StartCoroutine (SetUp ());
	}

	/// <summary>
	/// Polls every 0.1 seconds until Masters is non-null or the timeout passes 3, about 30 polls.
	/// Setup still runs if the settings never arrived.
	/// </summary>
	IEnumerator SetUp(){
		float timeout = 0f;
		while (true) {
			if (AdsSettingData.Masters != null || timeout > 3f) {
				break;
			}
			yield return new WaitForSeconds (0.1f);
			timeout += 0.1f;
		}

		SetUpBannerAndInterstitial ();
		SetUpVideoAds ();
		SetUpGoodAd ();
		SetUpOfferWall ();
	}

	void SetUpNex8(){

	}

	void SetUpAdbrix(){

	}

	/// <summary>
	/// Kind 10 and any unlisted id create the Nend interstitial prefab, while kinds 11 to 13 create
	/// nothing. The done flag is set before ShowBanner so its guard passes.
	/// </summary>
	void SetUpBannerAndInterstitial(){

		AdsKindId = AdsSettingData.RefreshBannerKind ();

		switch (AdsKindId) {

		case 10:

			InterstitialObj = Instantiate((GameObject)Resources.Load("NendAdInterstitial_CustomVer"));

			break;
		case 11:

			break;
		case 12:

			break;
		case 13:

			break;
		default:

			InterstitialObj = Instantiate((GameObject)Resources.Load("NendAdInterstitial_CustomVer"));

			break;
		}

		doneSetUpBannerAndInterstitial = true;

		ShowBanner ();

	}

	public void ShowBanner(){
		
		// Banner calls before setup finishes are ignored.
		if (!doneSetUpBannerAndInterstitial) {

			return;
		}
		switch (AdsKindId) {

		case 10:

			break;
		case 11:

			break;
		case 12:

			break;
		case 13:

			break;
		default:

			break;
		}
	}

	public void HideBanner(){

		if (!doneSetUpBannerAndInterstitial) {

			return;
		}

		switch (AdsKindId) {

		case 10:

			break;
		case 11:

			break;
		case 12:

			break;
		case 13:

			break;
		default:

			break;
		}
	}

	/// <summary>
	/// Only kind 10 and unlisted ids show the Nend interstitial, matching the kinds that created
	/// its prefab.
	/// </summary>
	public void ShowInterstitial(){

		if (!doneSetUpBannerAndInterstitial) {

			return;
		}

		switch (AdsKindId) {

		case 10:

			NendUnityPlugin.AD.NendAdInterstitial.Instance.Show ();

			break;
		case 11:

			break;
		case 12:

			break;
		case 13:

			break;
		default:

			NendUnityPlugin.AD.NendAdInterstitial.Instance.Show ();

			break;
		}
	}

	void SetUpVideoAds(){

		TapjoyIntegration.Init ();

		LoadNewVideoKind ();
	}

	/// <summary>
	/// Without settings this falls back to a Tapjoy load, restarts the download and leaves
	/// VideoAdsKindId unchanged.
	/// </summary>
	public void LoadNewVideoKind(){  // 動画再生完了or動画読み込み完了で動く

		if (AdsSettingData.Masters == null) {

			TapjoyIntegration.LoadContent_video();

			StartCoroutine (AdsSettingData.loadFromWWW ());

			return;
		}

		VideoAdsKindId = AdsSettingData.MasterByID (AdsSettingData.RefreshMovieKind ()).id;

		LoadVideoAds ();
	}

	public void LoadVideoAds () {  // 設定通りのビデオ広告をロードしに行く

		Debug.Log (this +"動画ロード！！！！！！！！！");

		switch (VideoAdsKindId) {

		case 0:

			TapjoyIntegration.LoadContent_video();

			break;
		case 1:

			// The AdStir prefab is instantiated only the first time. Later loads reuse its
			// instance.
			if (!LoadedAdstirVideoFrefab) {

				LoadedAdstirVideoFrefab = true;

				Instantiate ((GameObject)Resources.Load ("AdstirVideo"));
			} else {

				AdStirIntegration.instance.Load ();

			}

			break;
		case 2:

			if (!LoadedSmaAdVideoFrefab) {

				LoadedSmaAdVideoFrefab = true;
			}


			break;
		default:
			
			TapjoyIntegration.LoadContent_video();

			break;
		}
	}



	/// <summary>
	/// Marks the current kind as failed and picks a random kind from the type 0 loaders not yet
	/// marked. For example, with ids 0, 1 and 2 and id 1 marked, it picks 0 or 2. Once marks reach
	/// the loader count it keeps the current kind. The marks are cleared on pause.
	/// </summary>
	public void LoadVideoAdsReserve(){  // 動画取得失敗時に、別のビデオ広告をロードする保険処理

		if (AdsSettingData.Masters == null) {
			return;
		}

		errorVideoIds.Add (VideoAdsKindId);

		var loaders = AdsSettingData.loadByType (0);

		if (errorVideoIds.Count >= loaders.Length) {//エラーを吐かないものが一つも無かった場合同じ広告から取得
			Debug.Log ("全部エラーだったのでリターンしたよ！！！！！！！！！！！！！");
			return;
		}

		var  cangetVideoIds = new List<int> ();

		foreach (var item in loaders) {

			bool notFailed = true;
			for (int i = 0; i < errorVideoIds.Count; i++) {
				if (item.id == errorVideoIds [i]) {
					notFailed = false;
				}
			}

			if (notFailed) {
				cangetVideoIds.Add (item.id);
			}
		}


		VideoAdsKindId = cangetVideoIds [UnityEngine.Random.Range (0, cangetVideoIds.Count)];

		LoadVideoAds ();

	}

	public void ShowVideoAds(){

		// VideoAdsComplete acts only while ShowVideoFlg is set, so one show is handled once.
		checkShowAuthenticity = true;

		ShowVideoFlg = true;

		BGMManager.instance.Mute (true);

		switch (VideoAdsKindId) {

		case 0:

			TapjoyIntegration.showContent_video();

			break;
		case 1:

			AdStirIntegration.instance.Show ();

			break;
		case 2:

			break;
		default:

			TapjoyIntegration.showContent_video();

			break;
		}

		StartCoroutine (CheckShowVideo ());
	}

	public void VideoAdsComplete(){  // ビデオ広告が再生完了した際に行う処理

		if (!ShowVideoFlg) {
			return;
		}

		BGMManager.instance.Mute (false);

		LoadNewVideoKind ();

		ShowVideoFlg = false;

	}

	/// <summary>
	/// CheckingShowVideo keeps a second watchdog from starting. count rises once per second and the
	/// fallback fires when it exceeds 10, on the eleventh check.
	/// </summary>
	IEnumerator CheckShowVideo(){  // 動画再生処理と、再生されなかった際の保険処理

		if (CheckingShowVideo) {
			yield break;
		}

		CheckingShowVideo = true;

		float count = 0.0f;

		while (true) {
			if (!checkShowAuthenticity) {
				break;
			}

			if (count > 10) {

				LoadVideoAdsReserve ();

				BGMManager.instance.Mute (false);

				DialogManager.Instance.SetLabel (string.Empty, string.Empty, "とじる");
				DialogManager.Instance.ShowSubmitDialog ("動画の読み込みに失敗しました。10秒ほどお待ちいただき、改めて視聴ボタンを押してください", (bool result) => {});

				Debug.Log ("動画再生確認できず。保険処理を行いました");

				break;
			}
				
			yield return new WaitForSeconds (1f);

			count++;

			Debug.Log ("動画再生されたか確認待ち。現在の経過時間"+count);

		}

		CheckingShowVideo = false;
	}

	void SetUpGoodAd(){

		if (UserData.instance == null) {
			return;
		}
	}

	public void ShowOfferwall(){
	}

	public void IconShow1(){
	}

	public void IconHide1(){
	}

	public void IconShow2(){
	}

	public void IconHide2(){
	}

	void SetUpOfferWall(){

	}

	public void ShowNativeLargeWide () {

		if (NativeLargeWide) {
			NativeLargeWide.SetActive(true);
		}
	}

	public void HideNativeLargeWide () {

		if (NativeLargeWide) {
			NativeLargeWide.SetActive(false);
		}
	}

	public void ShowNativeTextOnly () {

		if (NativeTextOnly) {
			NativeTextOnly.SetActive(true);
		}
	}

	public void HideNativeTextOnly () {

		if (NativeTextOnly) {
			NativeTextOnly.SetActive(false);
		}
	}

	/// <summary>
	/// zenroTroAdsBeing blocks a second overlay. The overlay is parented under the UI root with
	/// worldPositionStays false, so it keeps its local layout.
	/// </summary>
	public void ZenroTroAds () {

		if (zenroTroAdsBeing) {
			return;
		}
		GameObject ZenroTroStartAd = Instantiate ((GameObject)Resources.Load ("ZenroTroStartAd"));

		ZenroTroStartAd.transform.SetParent (Main.instance.uiroot.transform, false);

		zenroTroAdsBeing = true;

	}

	/// <summary>
	/// The timer resets whenever it passes 60, even when the overlay is blocked.
	/// </summary>
	void Update () {
		zenroTroAdsSec += Time.deltaTime;

		if (zenroTroAdsSec > 60) {
			
			zenroTroAdsSec = 0.0f;

			ZenroTroAds ();
		}
	}

	/// <summary>
	/// Pausing clears the failed video ids. The first resume is skipped, and later resumes show
	/// GoodAd only while no video is playing.
	/// </summary>
	void OnApplicationPause (bool pause) {
		if (pause) {
			

			errorVideoIds = new List<int>();
		} else {
			if (firstResume && !ShowVideoFlg) {
				GoodAdHelper.LoadShowGoodAd();
			}
			firstResume = true;
		}
	}

	void OnApplicationQuit () {

	}
}
