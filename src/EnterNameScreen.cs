/*
 * Saves the typed name as the user's name, marks it as set, forwards the tap to Main and removes
 * this entry screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnterNameScreen : MonoBehaviour {

	bool enterFlg;

	public Text userName;

	void Start () {
	}
	
	public void OnClickEnter () {
		if (enterFlg)
			return;
		enterFlg = true;
		
		UserData.instance.data.userName = userName.text;
		UserData.instance.data.isUserName = true;
		UserData.Save ();
		
		enterFlg = false;
		
		Main.instance.OnTapScreen ();
		Destroy (this.gameObject);
	}

	void Update () {
		
	}

}
