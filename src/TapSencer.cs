using UnityEngine;

public class TapSencer : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Needs a collider on this object. Each tap sets zenroTroAdsSec back to 0.
	/// </summary>
	void OnMouseDown(){
		AdsController.instance.zenroTroAdsSec = 0;
	}
}
