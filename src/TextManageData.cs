/*
 * Holds the story text table as records, loaded once into the static Masters array from a bundled
 * JSON resource or replaced by a downloaded copy. Static queries filter Masters by stage, scene or
 * id, and GetNext and GetPrev step through records in id order. All queries need Masters loaded
 * first.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using LitJson;

public class TextManageData{

	public static TextManageData [] Masters = null;

	public int id;
	public int stage;
	public int scene;
	public int start;
	public int end;
	public int to1;
	public int to2;
	public int to3;
	public string textTo1;
	public string textTo2;
	public string textTo3;
	public string bgimage;
	public string bgm;

	public static class Default{
		public static float textY = 180f;
		public static float textX = 0f;
		public static float textW = 600f;
		public static float textH = 700f;
		public static float imageX = 0f;
		public static float imageY = -98f;
	}

	public static void LoadMasters(){

		if(Masters != null){
			return ;
		}

		TextAsset file = Resources.Load<TextAsset>("textManage");

		Masters = JsonMapper.ToObject<TextManageData[]>(file.text);

	}

	public static IEnumerator loadFromWWW (){

		Debug.Log(" ------------- dwstart ------------");
		// Appending the current tick seconds makes each request URL differ.
		string dataUrl = "http://app.gamestudio.example/res/whenwillyoudie/data/textManage.txt?" + TimeHelper.TickSec();
		WWW www = new WWW (dataUrl);
		yield return www;

		// On error Masters keeps its previous value.
		if(www.error == null){
			Masters = JsonMapper.ToObject<TextManageData[]>(www.text);
		}

	}

	public static void ConvertData(){

	}

	private static float parseFloat(string s, float def){
		float rs = def;
		if(s == null || s == string.Empty){
			return def;
		}
		try{
			rs = float.Parse(s);
		}catch(UnityException e){
			Debug.Log(e.Message);
		}
		return rs;
	}

	public static TextManageData [] GetByStage(int stage){
		return Masters.Where(m => m.stage == stage).OrderBy(m => m.id).ToArray();
	}

	public static TextManageData GetByStageAndScene(int stage,int scene){
		// Returns the first match or null; GetAllByStageAndScene returns every match.
		return Masters.Where(m => m.stage == stage && m.scene == scene).FirstOrDefault();
	}

	//20160220 追加
	public static TextManageData[] GetAllByStageAndScene(int stage,int scene){
		return Masters.Where(m => m.stage == stage && m.scene == scene).ToArray();
	}

	public static TextManageData MasterByID(int id){
		return Masters.Where(m => m.id == id).FirstOrDefault();
	}

	public static int GetSceneLength(int stage){
		// Returns the highest scene number in the stage, not a count; Max throws when the stage
		// has no records.
		return Masters.Where(m => m.stage == stage).Select(m => m.scene).Max();
	}

	public TextManageData GetNext(){
		// Neighbours are found by id, not by array position: with ids 3, 5 and 9, record 5 gets
		// next 9 and previous 3; both ends get null.
		return Masters.Where(m => m.id > this.id).OrderBy(m => m.id).FirstOrDefault();
	}

	public TextManageData GetPrev(){
		return Masters.Where(m => m.id < this.id).OrderByDescending(m => m.id).FirstOrDefault();
	}

}
