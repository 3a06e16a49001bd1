/*
 * Keeps the player's saved progress in one lazily created singleton whose data field is packed to
 * bytes by a helper and stored with ES2 under one key. Load replaces data only when a save exists;
 * otherwise the fresh instance with a new unique key remains. ResetData sets defaults and sizes
 * the completion arrays from the stage and text tables, so both must be loaded first.
 */
using System;

public class UserData{

	public class StoredData{
		public string UniqueKey;

		public int tutoProgress;//20160212 追加

		public int stage;

		public int scene;

		public int lastBranchStage;

		public int lastBranchScene;

		/// <summary>
		/// Indexed by stage minus one; 1 marks a cleared stage.
		/// </summary>
		public int[] stageComp;

		/// <summary>
		/// One row per stage and one entry per scene number; 1 marks a seen scene.
		/// </summary>
		public int[][] sceneComp;

		public string userName;

		public bool isUserName;

		public int textManageProgress;

		public bool storyComplete;
		public bool endSceneFlg;

		public bool justClear;//20150218 追加

		public bool enableVibrate;//20150218 追加

		public bool appReview;

		public bool appReviewCrystal;

		public bool appReviewNeverShow;

		public long boostAvailavleTime;

		public long boostOnTime;

		public DateTime videoBoostLastDay;//ビデオpp追加消化済み[ｆｆ

		public DateTime videoBoostOverLastDay;//ビデオpp追加消化済み終了日余りあり[もうここに広告は表示しない

		public int videoViewCounts;//ビデオpp追加消化済み表示回数

		public long movieRewardTime;
		public int movieRewardCount;
		public int nextMaxMovieRewardCount;
		public string nextMovieCountDate;


		public bool userDataReseted;


	}

	private const string SAVE_PATH = "UserData";
	private static UserData singleton;
	public static UserData instance{
		get{
			if (singleton == null) {
				singleton = new UserData ();
			}
			return singleton;
		}
	}
	public StoredData data;

	public UserData(){
		data = new StoredData ();
		// Each new instance gets a random GUID key; a later Load overwrites it with the saved one.
		data.UniqueKey = Guid.NewGuid ().ToString ();
	}

	public static void Save(){
		BeforeSave ();
		byte[] bytes = MsgPackHelper.Pack (instance.data);
			ES2.Save (bytes, SAVE_PATH);
	}

	static void BeforeSave(){

	}

	public static void Load ()
	{
		if (ES2.Exists (SAVE_PATH)) {
			byte[] bytes = ES2.LoadArray<byte>(SAVE_PATH);
			instance.data = (StoredData) MsgPackHelper.UnPack (bytes, typeof(StoredData) );
		}
	}

	public static void ResetData(){
		instance.data.stage = 1;
		instance.data.scene = 1;
		instance.data.lastBranchStage = 1;
		instance.data.lastBranchScene = 1;
		instance.data.tutoProgress = 0;//20160212 追加
		instance.data.userName = "詩織";
		instance.data.isUserName = false;
		// Length equals the last stage's id, so a last id of 5 gives 5 entries.
		instance.data.stageComp = new int[StageData.Masters [StageData.Masters.Length - 1].id];

		instance.data.sceneComp = new int[instance.data.stageComp.Length][];
		int cnt = 0;
		foreach (int[] stage in instance.data.sceneComp) {
			// Stages without text records keep a null row; otherwise the row length is the highest
			// scene number, so scenes 1 to 12 give 12 entries.
			if((TextManageData.GetByStage (cnt + 1)).Length != 0){
				instance.data.sceneComp[cnt] = new int[TextManageData.GetSceneLength (cnt + 1)];
			}
			cnt++;
		}
		instance.data.textManageProgress = 0;
		instance.data.storyComplete = false;
		instance.data.endSceneFlg = false;
		instance.data.enableVibrate = true;//20150218 追加
		instance.data.justClear = false;//20150218 追加
		instance.data.appReview = false;
		instance.data.appReviewCrystal = false;
		instance.data.appReviewNeverShow = false;
		instance.data.boostAvailavleTime = 0;
		instance.data.boostOnTime = 0;

		instance.data.videoBoostLastDay = System.DateTime.Today;
		instance.data.videoBoostOverLastDay = System.DateTime.Parse("2016/04/15");	//ビデオpp追加消化済み終了日余りあり[もうここに広告は表示しない
		instance.data.videoViewCounts = 0;	//ビデオpp追加消化済み表示回数

		instance.data.movieRewardTime = 0;
		instance.data.nextMovieCountDate = string.Empty ;
		instance.data.boostAvailavleTime = 0;

		// Saves at once, so the reset is persisted.
		instance.data.userDataReseted = true;
		Save();
	}
}
