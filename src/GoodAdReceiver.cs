/*
 * Survives scene loads and offers StopBGM and ResumeBGM, which mute and unmute background music
 * through BGMManager.
 */
using UnityEngine;

public class GoodAdReceiver : MonoBehaviour {

	void Awake () {
		DontDestroyOnLoad (this);
	}
	
	void Start () {

	}

	public void StopBGM(){
		Debug.Log("!!!!!!!!!!!!!!!GoodAdReceiver StopBGM!!!!!!!!!!!!!!");
		BGMManager.instance.Mute (true);
	}

	public void ResumeBGM(){
		Debug.Log("!!!!!!!!!!!!!!!GoodAdReceiver.ResumeBGM!!!!!!!!!!!!!!");
		BGMManager.instance.Mute (false);
	}

	void Update () {
		
	}
}
