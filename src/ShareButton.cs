using UnityEngine;

public class ShareButton : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Mode and text are set on the shared Screenshot instance before SSStart, so values from an
	/// earlier use do not carry over.
	/// </summary>
	public void OnClickShare(){
		Screenshot.instance.scrMode = 1;
		Screenshot.instance.shareText = string.Empty;
		Screenshot.instance.SSStart (false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
