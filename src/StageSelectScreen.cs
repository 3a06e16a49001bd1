/*
 * Lets the player page through stages and drag around a per-stage layout of scenes. BuildContens
 * shows the stage title and the percentage of completed scenes, hides the back or forward button
 * at the first or last stage, swaps in the stage's prefab, resets the scroll position and measures
 * the children's world-position extents. Update then clamps the dragged content inside those
 * extents every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageSelectScreen : MonoBehaviour {
	public int stage = 1;
	public Text titleText;
	public Transform contens ;
	public Text achievementRateText;
	private GameObject element;
	/// <summary>
	/// Guards BuildContens against re-entry and is cleared at its end.
	/// </summary>
	private bool building = false;

	public GameObject StagePlusButton;
	public GameObject StageMinusButton;

	/// <summary>
	/// Content position captured in Start; every rebuild resets to it and every clamp is measured
	/// from it.
	/// </summary>
	float startPosionX;
	float startPosionY;
	float limitPosionXPlus;
	float limitPosionXMinus;
	float limitPosionYPlus;
	float limitPosionYMinus;
	float scrollRangeY;

	// Use this for initialization
	void Start () {
		stage = UserData.instance.data.stage;
		startPosionX = contens.transform.position.x;
		startPosionY = contens.transform.position.y;
		BuildContens ();

	}

	void BuildContens (){

		if (building) {
			return;
		}

		building = true;

		titleText.text = StageData.MasterByID (stage).name;
		int selectedCount = 0;
		foreach (int i in UserData.instance.data.sceneComp[stage - 1] ){
			if(i == 1){
				selectedCount ++;
			}
		}
		// Integer math truncates: 3 of 7 scenes gives 300 / 7 = 42%. The divisor is the highest
		// scene number in the text data for that stage.
		achievementRateText.text = (selectedCount * 100 /TextManageData.GetSceneLength(stage)).ToString () + "%";

		if (stage == 1) {
			StageMinusButton.SetActive (false);
		} else {
			StageMinusButton.SetActive (true);
		}
		if (stage == StageData.Masters [StageData.Masters.Length - 1].id) {
			StagePlusButton.SetActive (false);
		} else {
			StagePlusButton.SetActive (true);
		}


		if (element != null) {
			Destroy (element);
		}
		// The prefab path comes from the stage number, e.g. stage 3 loads
		// StageSelectElements/stage3.
		element = Instantiate (Resources.Load<GameObject>("StageSelectElements/stage"+stage));
		element.transform.SetParent (contens, false);
		element.name = "StageContensElement";

		contens.transform.position = new Vector3 (startPosionX,startPosionY,0);


		// Limits start at 0, so the extents always include the world origin: children at x 2 to 5
		// yield XPlus 5 and XMinus 0.
		limitPosionXPlus = 0f;
		limitPosionXMinus = 0f;
		limitPosionYPlus = 0f;
		limitPosionYMinus = 0f;
		scrollRangeY = 0f;

		Transform[] childrenTransform = element.GetComponentsInChildren<Transform> ();

		foreach (Transform childTf in childrenTransform) {
			if (limitPosionXPlus < childTf.position.x) {
				limitPosionXPlus = childTf.position.x;
			}
			if (limitPosionXMinus > childTf.position.x) {
				limitPosionXMinus = childTf.position.x;
			}
			if (limitPosionYPlus < childTf.position.y) {
				limitPosionYPlus = childTf.position.y;
			}
			if (limitPosionYMinus > childTf.position.y) {
				limitPosionYMinus = childTf.position.y;
			}
		}

		scrollRangeY = limitPosionYPlus - limitPosionYMinus;

		building = false;
	}

	public void OnStageChange (int backOrForword){
		if (backOrForword == 0) {
			stage --;
		}
		if (backOrForword == 1) {
			// Moving forward needs this stage marked complete in saved data; moving back is always
			// allowed down to 1.
			if(UserData.instance.data.stageComp[stage - 1] == 1){
				stage ++;
			}
		}
		if(stage <= 1){
			stage = 1;
		}
		if (stage >= StageData.Masters[StageData.Masters.Length -1].id) {
			stage = StageData.Masters [StageData.Masters.Length - 1].id;
		}
		BuildContens ();
	}

	public void OnClicleGoBack()
	{
		AdsController.instance.ShowInterstitial ();
		Destroy (this.gameObject);
	}

	void Update () {

		if (element == null) {
			return;
		}

		// The right edge is clamped at XPlus plus the start x.
		if (contens.transform.position.x >= limitPosionXPlus + startPosionX) {
			contens.transform.position = new Vector3 (limitPosionXPlus + startPosionX, contens.transform.position.y, contens.transform.position.z);
		}
		// Stage 4 uses a different left bound that subtracts the start x; the other stages clamp
		// at XMinus itself.
		if (stage == 4) {
			if (contens.transform.position.x <= limitPosionXMinus - startPosionX) {
				contens.transform.position = new Vector3 (limitPosionXMinus - startPosionX, contens.transform.position.y, contens.transform.position.z);
			}
		} else {
			if (contens.transform.position.x <= limitPosionXMinus) {
				contens.transform.position = new Vector3 (limitPosionXMinus, contens.transform.position.y, contens.transform.position.z);
			}
		}

		// Upper vertical bound: content may rise at most scrollRangeY above its start.
		if(contens.transform.position.y >= startPosionY + scrollRangeY){
			contens.transform.position = new Vector3 (contens.transform.position.x, startPosionY + scrollRangeY, contens.transform.position.z);
		}
		// Together with the following check, this fixes y at startPosionY for stage 1, so that
		// stage cannot scroll vertically.
		if (stage == 1) {
			if(contens.transform.position.y >= startPosionY){
				contens.transform.position = new Vector3 (contens.transform.position.x, startPosionY, contens.transform.position.z);
			}
		}
		// Lower bound: content never sits below its start position.
		if(contens.transform.position.y <= startPosionY){
			contens.transform.position = new Vector3 (contens.transform.position.x, startPosionY, contens.transform.position.z);
		}

	}
}
