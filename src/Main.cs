using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The story. Each tap shows the next page of the current scene; when its pages end, the scene's
/// choices, death, staff roll or stage clear follows. Screens open under uiroot.
/// </summary>
public class Main : MonoBehaviour {

	public static Main instance;

	public Transform uiroot;
	public Text text;
	public Image bg;
	public GameObject select1;
	public GameObject select2;
	public GameObject select3;

	public bool TapEnableFlg = true;

	// The row of the scene whose pages are showing, and the line of the next page.
	TextManageData row;
	int line;

	/// <summary>
	/// One page a line of Resources "text"; rows name their pages by line number from 1.
	/// </summary>
	static string[] pages;

	void Awake(){
		instance = this;
		if (pages == null) {
			pages = Resources.Load<TextAsset> ("text").text.Replace ("\r", "").Split ('\n');
		}
	}

	void Start(){
		ShowSelects (string.Empty, string.Empty, string.Empty);
		StartScene ();
		// Without a name the player enters one first; EnterNameScreen then shows the first page.
		if (UserData.instance.data.isUserName) {
			OnTapScreen ();
		} else {
			OpenScreen ("EnterNameScreen");
		}
	}

	/// <summary>
	/// Saves the progress and starts the current stage and scene from its first row.
	/// </summary>
	void StartScene(){
		UserData.Save ();
		SetRow (TextManageData.GetByStageAndScene (UserData.instance.data.stage, UserData.instance.data.scene));
	}

	void SetRow(TextManageData next){
		row = next;
		line = row.start;
		bg.sprite = Resources.Load<Sprite> (row.bgimage);
		BGMManager.instance.Play (row.bgm);
	}

	public void OnTapScreen(){
		if (!TapEnableFlg) {
			return;
		}
		if (line > row.end) {
			// A scene may go on in the next row, with its own background and BGM.
			TextManageData next = row.GetNext ();
			if (next == null || next.stage != row.stage || next.scene != row.scene) {
				EndScene ();
				return;
			}
			SetRow (next);
		}
		text.text = StringHelper.RepString (pages [line - 1]).Replace ("詩織", UserData.instance.data.userName);
		line++;
	}

	/// <summary>
	/// A scene with choices shows them; one below the stage's last scene number is a death; the
	/// stage's last scene clears it, after the staff roll the first time the last stage ends.
	/// </summary>
	void EndScene(){
		TapEnableFlg = false;
		int stage = UserData.instance.data.stage;
		if (row.to1 != 0) {
			ShowSelects (row.textTo1, row.textTo2, row.textTo3);
		} else if (UserData.instance.data.scene < TextManageData.GetSceneLength (stage)) {
			OpenScreen ("DeadScreen");
		} else if (stage == StageData.Masters [StageData.Masters.Length - 1].id && !UserData.instance.data.endSceneFlg) {
			UserData.instance.data.endSceneFlg = true;
			OpenScreen ("Staffroll");
		} else {
			OpenScreen ("StageClearScreen");
		}
	}

	void ShowSelects(string label1, string label2, string label3){
		ShowSelect (select1, label1);
		ShowSelect (select2, label2);
		ShowSelect (select3, label3);
	}

	void ShowSelect(GameObject select, string label){
		select.SetActive (!string.IsNullOrEmpty (label));
		select.GetComponent<Text> ().text = label;
	}

	/// <summary>
	/// Records the branch for "just before" on the death screen and plays the chosen scene.
	/// </summary>
	public void OnSelect(int number){
		UserData.instance.data.lastBranchStage = UserData.instance.data.stage;
		UserData.instance.data.lastBranchScene = UserData.instance.data.scene;
		UserData.instance.data.scene = number == 1 ? row.to1 : number == 2 ? row.to2 : row.to3;
		SEManager.Play ("select");
		ShowSelects (string.Empty, string.Empty, string.Empty);
		TapEnableFlg = true;
		StartScene ();
		OnTapScreen ();
	}

	void OpenScreen(string screenName){
		GameObject screen = Instantiate (Resources.Load<GameObject> (screenName));
		screen.transform.SetParent (uiroot, false);
	}
}
