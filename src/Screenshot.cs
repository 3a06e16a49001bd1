/*
 * Captures the screen to screenshot.png and then opens a ShareScreen panel. SSStart begins the
 * chain, and OnClickTest only exercises the guard. Capturing blocks overlapping requests from the
 * first call until the last coroutine clears it. Any old file is deleted first, so the later
 * existence check only sees the new capture.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

using Tapjoy;
using UnityEngine.UI;

using Area730.Notifications;


[AddComponentMenu("Scripts/UI/Screenshot")]
public class Screenshot : MonoBehaviour {

	public static Screenshot instance;

	public int scrMode = 0;
	public string shareText;
	public bool afterReviewDialog = false;

	bool Capturing = false;
	public GameObject MenuWinObj;

	void Awake (){
		instance = this;
	}	

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void OnClickTest() {
		if (Capturing == true) {
			return;
		}
		Capturing = true;
		
		if (File.Exists(Application.persistentDataPath + "/screenshot.png")) {
			File.Delete(Application.persistentDataPath + "/screenshot.png");
		}

		//撮影準備
		StartCoroutine(WaitForHideTest());
	}
	
	IEnumerator WaitForHideTest (){
		//黒バー回避のため一回停止
		yield return null;
		Capturing = false;
	}

	public void SSStart(bool paramAfterReviewDialog = false) {
		afterReviewDialog = paramAfterReviewDialog;
		if (Capturing == true) {
			return;
		}
		Capturing = true;
		
		//前が残ってたら削除
		if (File.Exists(Application.persistentDataPath + "/screenshot.png")) {
			File.Delete(Application.persistentDataPath + "/screenshot.png");
		}
		
		//撮影準備
		StartCoroutine(WaitForHide());
	}
	
	/// <summary>
	/// About 0.5 s passes before StartSSView runs: 0.3 s before the capture and two 0.1 s waits
	/// after it.
	/// </summary>
	IEnumerator WaitForHide (){
		//待機
		yield return new WaitForSeconds(0.3f);

		//撮影処理 保存先は選べないっぽい
		Application.CaptureScreenshot("screenshot.png");

		//すぐだったとしても呼ばないと不定期に撮影できない不具合
		yield return new WaitForSeconds(0.1f);

		yield return new WaitForSeconds(0.1f);

		//ここからStartInvisible.csの内容
		StartCoroutine(StartSSView());
	}

	IEnumerator StartSSView(){
		yield return 0;

		float wait = 2f;
		
		yield return new WaitForSeconds(0.1f);
		
		// Polls every 0.1 s for up to about 2 s, roughly 20 checks, until the file appears. The
		// panel below is opened whether or not the file appeared.
		while (File.Exists(Application.persistentDataPath + "/screenshot.png") == false && wait > 0){
			wait -= 0.1f;
			yield return new WaitForSeconds(0.1f);
		}
		
		Capturing = false;
		
		if (File.Exists(Application.persistentDataPath + "/screenshot.png")){

		}

		//オブジェクト生成
		GameObject ssViewObj = (GameObject)Instantiate(Resources.Load("ShareScreen"));
		ssViewObj.transform.SetParent(Main.instance.uiroot, false);
		ShareScreen ssView = ssViewObj.GetComponent<ShareScreen>();
		ssView.scrMode = scrMode;
		ssView.Setup();
	}
}
