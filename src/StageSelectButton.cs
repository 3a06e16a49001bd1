using UnityEngine;

public class StageSelectButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public void OnClick(){
		// Opens the stage select screen under Main's UI root and shows an interstitial along with
		// it.
		GameObject tmpobject = Instantiate(Resources.Load<GameObject>("StageSelectScreen"));
		tmpobject.transform.SetParent (Main.instance.uiroot.GetComponent<Transform>(), false);
		tmpobject.name = "StageSelectScreen";
		//広告表示
		AdsController.instance.ShowInterstitial ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
