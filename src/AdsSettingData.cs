using UnityEngine;
using System.Collections;
using System.Linq;
using LitJson;

/// <summary>
/// One ad network from the server's settings: id is the network kind AdsController switches on,
/// type is 0 for video and 1 for interstitial. Masters stays null until the download succeeds.
/// </summary>
public class AdsSettingData{

	public static AdsSettingData [] Masters = null;

	public int id;
	public int type;

	public static IEnumerator loadFromWWW (){

		string dataUrl = "http://app.gamestudio.example/res/data/adsSetting.txt?" + TimeHelper.TickSec();
		WWW www = new WWW (dataUrl);
		yield return www;

		// If the download fails, Masters stays as it was.
		if(www.error == null){
			Masters = JsonMapper.ToObject<AdsSettingData[]>(www.text);
		}

	}

	public static AdsSettingData MasterByID(int id){
		return Masters.Where(m => m.id == id).FirstOrDefault();
	}

	public static AdsSettingData [] loadByType(int type){
		return Masters.Where(m => m.type == type).ToArray();
	}

	/// <summary>A random interstitial kind, or 0 without settings.</summary>
	public static int RefreshBannerKind(){
		return RandomKind(1);
	}

	/// <summary>A random video kind, or 0 without settings.</summary>
	public static int RefreshMovieKind(){
		return RandomKind(0);
	}

	static int RandomKind(int type){
		if(Masters == null){
			return 0;
		}
		AdsSettingData [] kinds = loadByType(type);
		return kinds.Length == 0 ? 0 : kinds[Random.Range(0, kinds.Length)].id;
	}

}
