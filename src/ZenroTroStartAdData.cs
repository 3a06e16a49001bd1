using UnityEngine;
using System.Collections;
using System.Linq;
using LitJson;

/// <summary>
/// One self-promotion ad from the server. Ids run from 0, so a random index is also an id. Masters
/// stays empty until the download succeeds.
/// </summary>
public class ZenroTroStartAdData{

	public static ZenroTroStartAdData [] Masters = new ZenroTroStartAdData[0];

	public int id;
	public int AndroidEnable;
	public string ImageURL;
	public string AppURL;

	public static IEnumerator LoadMasters(){

		string dataUrl = "http://app.gamestudio.example/res/data/zenroTroStartAd.txt?" + TimeHelper.TickSec();
		WWW www = new WWW (dataUrl);
		yield return www;

		if(www.error == null){
			Masters = JsonMapper.ToObject<ZenroTroStartAdData[]>(www.text);
		}

	}

	public static ZenroTroStartAdData MasterByID(int id){
		return Masters.Where(m => m.id == id).FirstOrDefault();
	}

}
