/*
 * Fades the alpha of the Image and Text on this GameObject. AnimeStart has iTween tween a value
 * from one number to another and call SetAlpha by name on each update.
 */
using UnityEngine;
using UnityEngine.UI;

public class AttachForUIChildrenZenroTro : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	public void AnimeStart(float from,float to,float time){

		iTween.ValueTo (this.gameObject, iTween.Hash ("from", from, "to", to, "time", time ,"onupdate","SetAlpha"));
	}

	/// <summary>
	/// Keeps the RGB and replaces only the alpha. If both an Image and a Text are present, both
	/// change.
	/// </summary>
	void SetAlpha(float value){

		if (this.gameObject.GetComponent<Image>()) {
			this.gameObject.GetComponent<Image> ().color = new Color (this.gameObject.GetComponent<Image> ().color.r, this.gameObject.GetComponent<Image> ().color.g, this.gameObject.GetComponent<Image> ().color.b, value);

		} 
		if (this.gameObject.GetComponent<Text> ()) {
			this.gameObject.GetComponent<Text> ().color = new Color (this.gameObject.GetComponent<Text> ().color.r, this.gameObject.GetComponent<Text> ().color.g, this.gameObject.GetComponent<Text> ().color.b, value);

		}
	}

	// Update is called once per frame
	void Update () {
	}
}
