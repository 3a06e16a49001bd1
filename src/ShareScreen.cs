using System.IO;
using UnityEngine;

/// <summary>
/// The share screen over the story: hands SocialSend the text and the screenshot, then shares or
/// closes.
/// </summary>
public class ShareScreen : MonoBehaviour {

	public int scrMode;

	/// <summary>
	/// Screenshot's shareText is used when set; otherwise SocialSend gets its text from the server,
	/// its cache or its default. The heroine's default name becomes the player's.
	/// </summary>
	public void Setup(){
		if (!string.IsNullOrEmpty (Screenshot.instance.shareText)) {
			SocialSend.instance.SetText (Screenshot.instance.shareText);
		} else {
			SocialSend.instance.SetText ();
		}
		SocialSend.instance.setReplaceText ("詩織", UserData.instance.data.userName);

		string path = Application.persistentDataPath + "/screenshot.png";
		SocialSend.instance.SetImage (File.Exists (path) ? path : string.Empty);
	}

	public void OnShareButton(){
		SocialSend.instance.StartSendIntent ();
	}

	public void OnCloseButton(){
		Destroy (this.gameObject);
	}
}
