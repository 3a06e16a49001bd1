/*
 * Scrolls the credits object while taps stay blocked, then hands control back to the main tap
 * handler and removes itself.
 */
using UnityEngine;
using System.Collections;

public class StaffrollController : MonoBehaviour {

	public GameObject scr;

	void Start () {
		Main.instance.TapEnableFlg = false;
		Show ();
	}

	public void Show (){
		StartCoroutine (StaffRollStart ());
	}

	IEnumerator StaffRollStart(){
		iTween.MoveTo(scr, iTween.Hash("y",4100,"time",45,"islocal",true,"easetype", iTween.EaseType.easeInOutSine,"onupdatetarget",this.gameObject,"onupdate","UpdateTapEnable"));
		yield return new WaitForSeconds (48);
		Main.instance.TapEnableFlg = true;
		Main.instance.OnTapScreen ();
		Destroy (this.gameObject);
	}
	

	void Update () {
	
	}

	/// <summary>
	/// Called by iTween on every tween step, so taps stay blocked for the whole scroll even if
	/// something re-enables them mid-scroll.
	/// </summary>
	void UpdateTapEnable(){
		Main.instance.TapEnableFlg = false;
	}
}
