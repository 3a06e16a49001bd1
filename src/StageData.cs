using UnityEngine;
using System.Linq;
using LitJson;

/// <summary>
/// One stage of the story. Masters holds every stage in id order; the last one's id is the number
/// of stages.
/// </summary>
public class StageData{

	public static StageData [] Masters = null;

	public int id;
	public string name;

	public static void LoadMasters(){

		if(Masters != null){
			return ;
		}

		TextAsset file = Resources.Load<TextAsset>("stageData");

		Masters = JsonMapper.ToObject<StageData[]>(file.text);

	}

	public static StageData MasterByID(int id){
		return Masters.Where(m => m.id == id).FirstOrDefault();
	}

}
