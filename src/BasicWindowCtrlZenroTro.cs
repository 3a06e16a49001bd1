using UnityEngine;

/// <summary>
/// A window whose AttachForUIChildrenZenroTro parts fade in when it opens and fade out when it
/// closes.
/// </summary>
public class BasicWindowCtrlZenroTro : MonoBehaviour {

	public bool autoStartAnime;

	const float animeTime = 0.3f;

	public void StartingAnime(){
		Anime (0f, 1f);
	}

	/// <summary>
	/// The window is removed once the fade-out has finished.
	/// </summary>
	public void OnCloseButton(){
		Anime (1f, 0f);
		Destroy (this.gameObject, animeTime);
	}

	void Anime(float from, float to){
		foreach (AttachForUIChildrenZenroTro child in GetComponentsInChildren<AttachForUIChildrenZenroTro> ()) {
			child.AnimeStart (from, to, animeTime);
		}
	}
}
