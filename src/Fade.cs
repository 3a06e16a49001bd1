/*
 * After a two-second delay, iTween fades this object's Image from opaque black to transparent over
 * time seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Fade : MonoBehaviour {

	public float time;

	void Start () {
		Invoke ("FadeIn",2f);
	}
	
	void Update () {
		
	}

	void FadeIn(){
		iTween.ValueTo( gameObject,
			iTween.Hash("from",1f, "to",0f, "time", time,
				"onupdate", "SetValue"));
	}

	void SetValue(float alpha){
		gameObject.GetComponent<Image>().color = new Color(0f,0f,0f,alpha);
	}
}
