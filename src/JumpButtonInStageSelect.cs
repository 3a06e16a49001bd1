/*
 * A stage-select button that jumps to one scene of the stage chosen on StageSelectScreen. It hides
 * itself if that scene was never completed, and otherwise labels itself with up to three lines of
 * the scene's text data. After the player confirms the dialog, it saves the new position, reloads
 * Main and plays a video ad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class JumpButtonInStageSelect : MonoBehaviour {

    int stage;
    public int scene;

    void Start () {
        stage = GameObject.Find ("StageSelectScreen").GetComponent<StageSelectScreen> ().stage;

        // Both indexes are 1-based, and an entry of 0 means the scene was never completed.
        if (UserData.instance.data.sceneComp [stage-1] [scene-1] == 0) {
            gameObject.SetActive (false);
            return;
        }else{
            // If textTo1 is empty, the prefab's label stays. textTo2 and textTo3 are each added on
            // a new line only when they are non-empty.
            if(TextManageData.GetByStageAndScene(stage,scene).textTo1 != string.Empty){
                TextManageData tmdt = TextManageData.GetByStageAndScene(stage,scene);
                Text buttonText = gameObject.GetComponentInChildren<Text>();
                buttonText.text = tmdt.textTo1;
                if(tmdt.textTo2 != string.Empty){
                    buttonText.text = buttonText.text + "\n" + tmdt.textTo2;
                }
                if(tmdt.textTo3 != string.Empty){
                    buttonText.text = buttonText.text + "\n" + tmdt.textTo3;
                }
            }
        }
	}

	public void OnClick(){
		DialogManager.Instance.SetLabel ("移動する", "とじる","とじる");
		DialogManager.Instance.ShowSelectDialog ("動画を視聴して移動しますか？\n\n※シーン回収率などの記録は残ります。", 
                                                  (bool result) => {
            if(result){
                Jump();
            }
		});
	}

    public void Jump(){
        UserData.instance.data.stage = stage;
        UserData.instance.data.scene = scene;
        UserData.Save();
        SceneManager.LoadScene("Main");

        AdsController.instance.ShowVideoAds();
    }

    void Update () {
    }
	
}
