using UnityEngine;

/// <summary>
/// Plays the background music on the AudioSource beside it. The first copy survives scene loads;
/// later copies destroy themselves.
/// </summary>
public class BGMManager : MonoBehaviour {

	public static BGMManager instance;

	AudioSource audioSource;

	void Awake(){
		if (instance) {
			Destroy (this.gameObject);
			return;
		}
		instance = this;
		audioSource = GetComponent<AudioSource> ();
		DontDestroyOnLoad (this.gameObject);
	}

	/// <summary>
	/// The clip is loaded from Resources by name. The clip already playing is not restarted.
	/// </summary>
	public void Play(string clipName){
		if (audioSource.clip && audioSource.clip.name == clipName) {
			return;
		}
		audioSource.clip = (AudioClip)Resources.Load (clipName, typeof(AudioClip));
		audioSource.Play ();
	}

	public void Mute(bool mute){
		audioSource.mute = mute;
	}
}
