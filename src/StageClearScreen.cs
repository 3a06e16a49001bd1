/*
 * Shows the stage-clear screen and advances saved progress. On the first stage or the last stage,
 * Awake skips the screen and advances at once; otherwise the next-stage button appears after
 * waitTime seconds. Advancing marks the current stage and scene complete, then either loads the
 * next stage or, after the final stage, resets to stage one and offers a review dialog.
 */
using UnityEngine;
using System.Collections;

public class StageClearScreen : MonoBehaviour {

	public GameObject bg;
	public GameObject button;
	public GameObject text;
	public GameObject BlackPanel;

	public float waitTime ;

	void Awake () {
		BlackPanel.SetActive (true);
		//20160212 追加
		if (UserData.instance.data.stage == 1 || UserData.instance.data.stage == StageData.Masters [StageData.Masters.Length - 1].id) {
			bg.SetActive (false);
			button.SetActive (false);
			text.SetActive (false);
			GoToNextStage ();
		} else {
			bg.SetActive (true);
			button.SetActive (false);
			text.SetActive (true);
		}
		//リワード広告リロード[ｇｇ
		try{
		AdsController.instance.LoadVideoAds();
		}catch{

		}
	}

	void Start () {
		StartCoroutine (showButton());
	}

	public void OnNextStageButton(){
		GoToNextStage ();
	}

	public void GoToNextStage(){
		// Indexes are the stage and scene minus one, so both must be at least 1 here.
		UserData.instance.data.stageComp [UserData.instance.data.stage - 1] = 1;
		UserData.instance.data.sceneComp [UserData.instance.data.stage - 1] [UserData.instance.data.scene - 1] = 1;
		if (UserData.instance.data.stage < StageData.Masters [StageData.Masters.Length - 1].id) {
			//ステージクリア
			UserData.instance.data.stage++;
			UserData.instance.data.scene = 1;
			UserData.Save ();
			UnityEngine.SceneManagement.SceneManager.LoadScene ("Main");

			//広告表示
			if (UserData.instance.data.stage != 2) {
			AdsController.instance.ShowVideoAds ();
			}
		} else {
			//20160217 クリア時のレビュー誘導
			UserData.instance.data.stage = 1;
			UserData.instance.data.scene = 1;
			UserData.instance.data.justClear = true;
			UserData.Save ();

			DialogManager.Instance.SetLabel ("レビューする", "とじる","とじる");
			DialogManager.Instance.ShowSelectDialog ("「いつ死にますか」を最後までお遊びいただきありがとうございます。よろしければレビューにご感想をお寄せください。", delegate(bool result) {
				if (result) {
					Application.OpenURL ("https://play.google.com/store/apps/details?id=com.Zenrotro.WhenWillYouD&hl=ja");
				}
			});
			UnityEngine.SceneManagement.SceneManager.LoadScene ("Splash");
		}
	}

	void Update () {
	
	}

	/// <summary>
	/// The black panel blocks input until the button is shown.
	/// </summary>
	IEnumerator showButton(){
		yield return new WaitForSeconds (waitTime);
		button.SetActive (true);
		BlackPanel.SetActive (false);
		yield return null;
	}
}
