/*
 * Schedules Android local notifications meant to bring the player back. When the app pauses or
 * quits, it cancels every pending notice and schedules a fresh series, and on resume it only
 * cancels them. One instance survives scene loads. Labels count up from 1 in each round and
 * restart at each cancel.
 */
using UnityEngine;
using Area730.Notifications;

public class LocalNotificationManager : MonoBehaviour
{

	//通知の最大数 Androidは数の上限が無いように見えるが 一応
	private const int maxNotification = 100;
	//現在保持しているラベル番号数値
	private int labelSeq = 0;
	//セットするメッセージ
	public Area730.Notifications.NotificationBuilder builder;
	//フラグ
	private bool NotifyExist = false;
	private UserData userData;
	
	void Awake()
	{
		// Only one controller survives scene loads; a second copy destroys its own object and the
		// kept one stays the instance.
		if (GameObject.Find("_LocalNotificationController")) {
			Destroy(this.gameObject);
			return;
		}
		this.name = "_LocalNotificationController";
		DontDestroyOnLoad(gameObject);	
		instance = this;
	}

	// Use this for initialization
	void Start () {
		userData = UserData.instance;
		ResetNotice();
	}
	
	// Update is called once per frame
	void Update () {
	}

	void OnApplicationQuit()
	{
		ResetNotice();
		SetNotice();
	}

	void OnApplicationPause(bool pause)
	{
		if (pause) {
			ResetNotice();
			SetNotice();
		} else {
			ResetNotice();
		}
	}

	private void SetNotice () {
		if (userData == null) return;
			
		// After a clear has just happened, one extra notice is scheduled with a delay of 1 ×
		// setSecMultiply = 1000, and the flag is reset so it goes out only once.
		if (userData.data.justClear) {
			SendNotice("次はあなた……",1,string.Empty);
			userData.data.justClear = false;
		}

		Debug.Log(this + "**************** Comback notice");
		long daysec;
		int noticeseq;
		int lastnoticeday;

		lastnoticeday = 60;
			
		noticeseq = 0;
		// Schedules 59 notices for i = 1 to 59, each setDaySec × i seconds away. The three
		// messages rotate, so i = 1, 4 and 7 get the first, i = 2, 5 and 8 the second, and i = 3,
		// 6 and 9 the third.
		for (int i = 1; i < lastnoticeday; i++)
		{
			daysec = setDaySec * i;
			if (noticeseq == 0) {
				SendNotice("振り向いちゃダメ！！",daysec,string.Empty);
				noticeseq = noticeseq + 1;
			} else if (noticeseq == 1) {
				SendNotice("背後に「気配」を感じる……",daysec,string.Empty);
				noticeseq = noticeseq + 1;
			} else if (noticeseq >= 2) {
				SendNotice("誰か……助けて……",daysec,string.Empty);
				noticeseq = 0;
			}
		}
			
		NotifyExist = true;
		Debug.Log("################################### set local notif end");
		UserData.Save();
	}
	
	public void JustFireNotice(string message)
	{
			SendNotice(message, 0, string.Empty);
	}
	
	private void SendNotice(string text, long setsec, string soundName){
		labelSeq = labelSeq + 1;
		//最大数を超えているかチェックし、まだの場合のみ処理
		if(labelSeq < maxNotification){
			string title = "いつ死にますか";
			// Converts the delay to the builder's unit. For example, i = 1 gives 259200 × 1000 =
			// 259200000.
			setsec = setsec * setSecMultiply;
			
			builder = new NotificationBuilder(labelSeq,title,text);
			builder.setAlertOnlyOnce(true)
				.setDelay(setsec)
				.setSmallIcon("icon_144")
				.setSound(soundName)
				.setTicker(text);
			AndroidNotifications.scheduleNotification(builder.build());
		}else{
			return;
		}
	}
	
	private void ResetNotice(){
		Debug.Log("Reset Notification");
		AndroidNotifications.cancelAll();
		labelSeq = 0;
		NotifyExist = false;
	}
	
	//seq数字を日数に使用 日ごとのセット
	private const long setDaySec = 259200; //3日
	private const long setSecMultiply = 1000; //1000=1秒
	
	public static LocalNotificationManager instance;
}
