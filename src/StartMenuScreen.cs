/*
 * Runs the title menu: fades a cover image out over two seconds, then waits for one of three
 * buttons. Without a saved user name, only the start-over button shows, raised 100 units. Continue
 * and start-over both blink the chosen button and load the Main scene; start-over first resets
 * stage, scene and the name flag and saves, asking for confirmation when a name exists.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StartMenuScreen : MonoBehaviour {
	public GameObject ButtonFromContinued ;
	public GameObject ButtonStageSelect;
	public GameObject ButtonFromBiginingButton ;
	GameObject[] buttons;
	public GameObject frontFade;

	void Awake () {
		frontFade.SetActive (true);
		StartCoroutine (OnClickStartButtonCoroutine ());
		//名前を入力済みでなければ、ステージセレクト、続きからを不可視にして、「はじめから」を少し上に表示
		if(!UserData.instance.data.isUserName){
			ButtonFromContinued.SetActive (false);
			ButtonStageSelect.SetActive (false);
			ButtonFromBiginingButton.transform.position = new Vector3(ButtonFromBiginingButton.transform.position.x,ButtonFromBiginingButton.transform.position.y + 100,ButtonFromBiginingButton.transform.position.z);
		}
	}

	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}

	IEnumerator OnClickStartButtonCoroutine(){
		FadeUIImage fadeIn = frontFade.GetComponent <FadeUIImage> ();
		fadeIn.from = 1f;
		fadeIn.to = 0f;
		fadeIn.tweenDuration = 2f;
		fadeIn.Fade ();
		// Matches tweenDuration, so the cover is removed once it is fully transparent.
		yield return new WaitForSeconds(2f);
		Destroy (frontFade);
	}

	public void OnClickFromContinuedButton(){
		StartCoroutine (PushedButtonAnime(1));
	}

	public void OnClickStageSelectButton(){
		GameObject tmpobject = Instantiate(Resources.Load<GameObject>("StageSelectScreen"));
		tmpobject.transform.SetParent (gameObject.transform.parent, false);
		tmpobject.name = "StageSelectScreen";
		//広告表示
		AdsController.instance.ShowInterstitial ();
	}

	public void OnClickFromBiginingButton(){
		if (UserData.instance.data.isUserName) {
			DialogManager.Instance.SetLabel ("はい", "いいえ","いいえ");
			DialogManager.Instance.ShowSelectDialog ("名前を変えて最初からはじめますか？\n\n※シーン回収率などの記録は残ります。", delegate(bool result) {
				if (result) {
					StartFromBigining();
				}
			});
		} else {		//名前未設定ならダイアログなしで即開始
					StartFromBigining();
		}
	}

	void StartFromBigining(){
		UserData.instance.data.stage = 1;
		UserData.instance.data.scene = 1;
		UserData.instance.data.isUserName = false;
		UserData.Save ();
		StartCoroutine (PushedButtonAnime(3));
	}

	IEnumerator PushedButtonAnime(int selected){
		buttons = new GameObject[3]{ButtonFromContinued, ButtonStageSelect, ButtonFromBiginingButton};
		// Converts the 1-based choice to an index: 1 continue, 2 stage select, 3 start over.
		selected --;

		float count = 0.0f;
		foreach (GameObject button in buttons) {
			// The chosen button stays visible but cannot be clicked; the others are hidden.
			if (count == selected) {
				button.GetComponent<Button>().interactable = false;
			} else {
				button.SetActive (false);
			}
			count ++;
		}

		//点滅
		bool Reversible = false;
		count = 0.0f;
		float interval = 0.1f;
		// Toggles the chosen button every 0.1 s until count reaches 0.7, about seven toggles, then
		// loads Main.
		while (count < 0.7f) {
			Reversible = !Reversible;
			buttons[selected].SetActive(Reversible);
			yield return new WaitForSeconds (interval);
			count += interval;
		}
		UnityEngine.SceneManagement.SceneManager.LoadScene ("Main");
	}
}
