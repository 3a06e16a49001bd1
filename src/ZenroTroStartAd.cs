/*
 * A start-up ad window that picks a random entry from the ZenroTroStartAdData masters, downloads
 * its image and shows it. Tapping the image opens the entry's AppURL. The close button clears
 * AdsController's zenroTroAdsBeing flag before closing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class ZenroTroStartAd : BasicWindowCtrlZenroTro {

    int AdId;
    public Image AdImege;

	// Use this for initialization
	void Awake () {
        ZenroTroStartAdData.LoadMasters();
	}

    void Start() {

        // Destroy takes effect at the end of the frame, so the rest of Start still runs.
        if (UserData.instance == null) {
            Destroy(this.gameObject);
        }

        if (autoStartAnime) {
            StartingAnime();
        }

        AdImege.enabled = false;

        StartCoroutine(loadAndShow());

	}

    IEnumerator loadAndShow(){

        if (ZenroTroStartAdData.Masters.Length == 0){
            Destroy(this.gameObject);
            yield break;
        }

        // Range excludes its maximum, so with 3 masters AdId is 0, 1 or 2, and that value is
        // passed to MasterByID.
        AdId = UnityEngine.Random.Range(0, ZenroTroStartAdData.Masters.Length);

        if(ZenroTroStartAdData.MasterByID(AdId).AndroidEnable != 1){
            // An entry not enabled for Android leaves the image hidden.
            yield break;
        }

        WWW www = new WWW(ZenroTroStartAdData.MasterByID(AdId).ImageURL + "?" + TimeHelper.TickSec());
        yield return www;

        if (www.error == null){
            Texture2D texture = www.texture;
            // The new sprite reuses the pivot of the current sprite, so AdImege must start with a
            // sprite assigned.
            AdImege.sprite = Sprite.Create(texture,
                                           new Rect(0, 0, texture.width, texture.height),
                                           AdImege.sprite.pivot);
            AdImege.SetNativeSize();

        }else{
            Destroy(this.gameObject);
        }

        AdImege.enabled = true;
    }

	// Update is called once per frame
	void Update () {
	}

    public void OnClickImage() {
        Application.OpenURL(ZenroTroStartAdData.MasterByID(AdId).AppURL);
    }

    public void OnCloseButtonLocal() {
        AdsController.instance.zenroTroAdsBeing = false;
        OnCloseButton();
    }
}
