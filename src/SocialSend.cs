/*
 * Keeps one persistent share component that builds text and an optional image and hands them to
 * SocialConnector. SetText() fetches share text from a server URL, or reuses the Base64 copy
 * cached in PlayerPrefs when the last fetch is newer than WaitSecForServerReget seconds.
 * StartSendIntent only raises WaitForSend, and Update sends once Loading is false, so a share
 * requested during a fetch waits for it. Before sending, any pair registered through
 * setReplaceText is substituted into the text.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// ソーシャルネットワークに情報共有（ツイッター、フェイスブック対応予定）
/// </summary>
public class SocialSend : MonoBehaviour
{
    /// <summary>
    /// KEY_TEXT holds the last server text in Base64, and KEY_LASTDATE holds the local time of that
    /// fetch as a string.
    /// </summary>
    private const string KEY_TEXT = "SocialSend.Text";
    private const string KEY_LASTDATE = "SocialSend.LastDate";
    public static SocialSend instance;
    public string DefaultText;

    [Serializable]
    public struct URLList
    {
        public string Android;
        public string Kindle;
        public string IOs;
    }

    [SerializeField]
    [Tooltip("共有するURL")]
    public URLList ServerText;
    [Tooltip("この秒数を経過した後、サーバから共有テキストを再取得します")]
    public float WaitSecForServerReget;
    /// <summary>
    /// True while SetText is fetching or reading text, and Update holds back sending while it is
    /// set.
    /// </summary>
    bool Loading = false;

    [Tooltip("trueなら送信許可待ち中")]
    public bool WaitForSend = false;

    string SendText = string.Empty;
    string SendImage = string.Empty;

    string replaceOld = string.Empty;
    /// <summary>
    /// An empty replaceOld turns substitution off.
    /// </summary>
    string replaceNew = string.Empty;

    /// <summary>
    /// 起動時に前回起動分のGameObjctが起動中の場合、消す
    /// 前回メニューからのロードを防ぐ
    /// </summary>
    void Awake ()
    {
        Debug.Log("Call SocialSend.Awake()");
        // The lookup runs before this object is renamed, so it only finds a copy kept from an
        // earlier scene load; that copy stays the instance.
        if (GameObject.Find ("_SocialSend")) {
            Destroy (this.gameObject);
            return;
        }
        name = "_SocialSend";
        DontDestroyOnLoad (this.gameObject);
        instance = this;
    }

    /// <summary>
    /// テキストの読込完了後、アプリ共有機能に渡す
    /// </summary>
    private void Update ()
    {
        if (!Loading) {
            if (WaitForSend) {
                Debug.Log("SocialSend Update (!Loading && WaitForSend)");
                // Cleared before sending, so each request triggers one share.
                WaitForSend = false;
                SendIntent ();
            }
        }
    }

    /// <summary>
    /// SendTextの文章置換
    /// </summary>
    /// <param name="str1">Text1.</param>
    /// <param name="str2">Text2.</param>
    public void setReplaceText(string str1,string str2){
        replaceOld = str1;
        replaceNew = str2;
    }

    /// <summary>
    /// インテント送信
    /// </summary>
    public void StartSendIntent ()
    {
        Debug.Log("Call SocialSend.StartSendIntent()");
        WaitForSend = true;
    }

    private void SendIntent ()
    {
        Debug.Log("Call SocialSend.SendIntent()");

        Debug.Log("SocialSend ReplaceOld = " + replaceOld);
        if(replaceOld != string.Empty){
            // The replacement is written back into SendText, so it carries over to later sends
            // until the text is set again.
            SendText = SendText.Replace(replaceOld,replaceNew);
            Debug.Log ("SendIntent:" + SendText);
        }
            // A non-empty image path selects the three-argument Share with an empty URL.
            if (SendImage.Length > 0) {
            Debug.Log("SocialSend SendImage.Length > 0");
            Debug.Log ("ImagePath:" + SendImage);
            SocialConnector.Share (SendText, string.Empty, SendImage);
        } else {
            Debug.Log("SocialSend ! SendImage.Length > 0");
            SocialConnector.Share (SendText);
        }
    }

    /// <summary>
    /// テキスト設定開始
    /// </summary>
    public void SetText ()
    {
        Debug.Log("Call SocialSend.SetText()");
        Loading = true;

        // With no stored date, the default lies twice the interval in the past, so a first call
        // fetches; for example, an interval of 3600 gives a date 7200 s back. Dates are stored and
        // parsed with the current culture.
        DateTime lastdate = DateTime.Parse (PlayerPrefs.GetString (KEY_LASTDATE,DateTime.Now.AddSeconds (-WaitSecForServerReget * 2).ToString ()));
        float passsec = (float)(DateTime.Now - lastdate).TotalSeconds;
        Debug.Log ("SocialSend passsec = " + passsec);
        Debug.Log ("SocialSend (passsec >= WaitSecForServerReget) = " + (passsec >= WaitSecForServerReget));
        if (passsec >= WaitSecForServerReget) {
            Debug.Log("SocialSend Loaded by servernew");
            Debug.Log("SocialSend WaitSecForServerReget = " + WaitSecForServerReget);
            StartCoroutine (GetTextFromServer ());
        } else {
            Debug.Log("SocialSend Loaded by localstore");
            // With nothing cached, DefaultText goes through a Base64 round trip and is used as is.
            SendText = StringHelper.FromBase64 (PlayerPrefs.GetString (KEY_TEXT, StringHelper.ToBase64 (DefaultText)));
            Debug.Log("SocialSend SendText = " + SendText);
            Loading = false;
        }
    }

    /// <summary>
    /// 送信テキストを設定（文字列を直入力）。
    /// </summary>
    /// <param name="s">Message.</param>
    public void SetText (string s)
    {
        // Loading is left unchanged, so a fetch that is still running replaces this text when it
        // finishes.
        SendText = s;
        Debug.Log("SocialSend SendText = " + SendText);
    }

    /// <summary>
    /// WEBサーバからテキストを取得
    /// </summary>
    /// <returns>The test from server.</returns>
    IEnumerator GetTextFromServer ()
    {
        Debug.Log("Call SocialSend.GetTextFromServer()");
        // Any platform other than Android uses the IOs URL.
        string ServerURL = Application.platform == RuntimePlatform.Android ? ServerText.Android : ServerText.IOs;
        // The tick-second value makes each URL distinct, so a cached response is not reused.
        ServerURL += "?date=" + TimeHelper.TickSec ().ToString ();
        Debug.Log("SocialSend ServerURL = " + ServerURL);
        WWW w = new WWW (ServerURL);
        yield return w;
        // Only a successful response updates the cache and the fetch date. On error the date stays
        // old, so the next SetText fetches again.
        if (w.error == null) {
            Debug.Log("SocialSend w.error.Length == 0");
            SendText = w.text;
            PlayerPrefs.SetString (KEY_TEXT, StringHelper.ToBase64 (SendText));
            PlayerPrefs.SetString (KEY_LASTDATE, DateTime.Now.ToString ());
        } else {
            Debug.Log("SocialSend !w.error.Length == 0");
            SendText = StringHelper.FromBase64 (PlayerPrefs.GetString (KEY_TEXT, StringHelper.ToBase64 (DefaultText)));
        }
        Debug.Log("SocialSend SendText = " + SendText);
        Loading = false;
    }

    /// <summary>
    /// 送信する画像を設定
    /// </summary>
    /// <param name="path">Path.</param>
    public void SetImage (string path)
    {
        Debug.Log("Call SocialSend.SetImage()");
        SendImage = path;
    }
}
