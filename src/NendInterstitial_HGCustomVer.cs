using UnityEngine;
using NendUnityPlugin.AD; // Nendプラグイン用のネームスペースを宣言します

/// <summary>
/// Loads a Nend interstitial once when this object starts. Nothing here shows it.
/// </summary>
public class NendInterstitial_HGCustomVer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// (※引数で指定する広告枠IDとAPIキーは、自分で取得したものを使ってください)
		NendAdInterstitial.Instance.Load("YOUR_NEND_API_KEY", "YOUR_NEND_SPOT_ID");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
