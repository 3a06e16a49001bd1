/*
 * Runs the death screen: on start it marks the current scene as completed in the save data, shows
 * the current clock time and tries to preload a video ad. After waitTime seconds it replaces the
 * black panel with the go-back, restage and share buttons.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DeadScreen : MonoBehaviour {

	public Text deadTimeText;
	public GameObject GoJustBeforeButton;
	public GameObject ReStageButton;
	public GameObject ShareButton;
	public GameObject BlackPanel;

	public float waitTime;

	void Awake(){
		GoJustBeforeButton.SetActive (false);
		ReStageButton.SetActive (false);
		ShareButton.SetActive (false);
		BlackPanel.SetActive (true);
	}

	void Start () {
		// Stage and scene are 1-based, so stage 2, scene 3 sets sceneComp[1][2] to 1.
		UserData.instance.data.sceneComp [UserData.instance.data.stage - 1] [UserData.instance.data.scene - 1] = 1;
		RefreshDeadTimeText ();

        try
        {
            // Any exception from preloading is ignored, so the screen still opens.
            AdsController.instance.LoadVideoAds();
        }
        catch (Exception) { }

        StartCoroutine (movieMain ());
	}

	void RefreshDeadTimeText(){
		// Hour and minute are not zero-padded, so 9:05 shows as "9:5".
		string nHour = DateTime.Now.Hour.ToString ();
		string nMin = DateTime.Now.Minute.ToString ();

		deadTimeText.text = nHour + ":" + nMin;
	}

	public void OnRetryButton(){
		UserData.instance.data.scene = 1;
		UserData.Save ();
		SceneManager.LoadScene ("Main");
	}

	public void OnGoJustBeforeButton(){
		UserData.instance.data.stage = UserData.instance.data.lastBranchStage;
		UserData.instance.data.scene = UserData.instance.data.lastBranchScene;
		UserData.Save ();
		SceneManager.LoadScene ("Main");

		// LoadScene takes effect at the end of the frame, so this call still runs.
		AdsController.instance.ShowVideoAds ();
	}

	public void OnShareButton(){
		Screenshot.instance.scrMode = 1;
		Screenshot.instance.shareText = string.Empty;
		Screenshot.instance.SSStart (false);
	}

	void Update () {
		
	}

	IEnumerator movieMain()
	{
		yield return new WaitForSeconds (waitTime);
		GoJustBeforeButton.SetActive (true);
		ReStageButton.SetActive (true);
		ShareButton.SetActive (true);
		BlackPanel.SetActive (false);
		yield return null;
	}

}
