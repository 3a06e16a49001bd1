using UnityEngine;

/// <summary>
/// The first scene's root: loads the masters and the save, then opens the start menu under itself.
/// </summary>
public class SplashScreen : MonoBehaviour {

	void Awake(){
		TextManageData.LoadMasters ();
		StageData.LoadMasters ();
		UserData.Load ();
		// The first run has no save: the defaults are sized from the masters and saved.
		if (!UserData.instance.data.userDataReseted) {
			UserData.ResetData ();
		}
	}

	void Start(){
		StartCoroutine (TextManageData.loadFromWWW ());

		GameObject menu = Instantiate (Resources.Load<GameObject> ("StartMenuScreen"));
		menu.transform.SetParent (this.transform, false);
	}
}
