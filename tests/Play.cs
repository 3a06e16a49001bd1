using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Starts the game as Program does, on a fresh save, and drives it frame by frame.</summary>
static class Play {
	public static readonly StringWriter Out = new StringWriter ();
	public static readonly string Server = Path.Combine (AppContext.BaseDirectory, "server");

	public static void Start (bool server = true, float seconds = 4) {
		Player.Reset ();
		Console.SetOut (Out);
		Out.GetStringBuilder ().Clear ();
		Application.persistentDataPath = Path.Combine (Path.GetTempPath (), "game-tests", Guid.NewGuid ().ToString ());
		WWW.root = server ? Server : null;
		UserData.instance.data = new UserData.StoredData ();
		AdsSettingData.Masters = null;
		ZenroTroStartAdData.Masters = new ZenroTroStartAdData [0];
		Program.SetUpScenes ();
		SceneManager.LoadScene ("Splash");
		Run (seconds);
	}

	/// <summary>Starts, then enters a name and plays up to the given scene of the given stage.</summary>
	public static void StartAt (int stage, int scene) {
		Start ();
		UserData.instance.data.isUserName = true;
		UserData.instance.data.userName = "美咲";
		UserData.instance.data.stage = stage;
		UserData.instance.data.scene = scene;
		SceneManager.LoadScene ("Main");
		Run (1);
	}

	public static void Run (float seconds) {
		for (float t = 0; t < seconds - 0.001f; t += 0.1f) Player.Frame (0.1f);
	}

	/// <summary>What the commands print.</summary>
	public static string Do (params string[] commands) {
		int from = Out.GetStringBuilder ().Length;
		foreach (string command in commands) Player.Command (command);
		return Out.GetStringBuilder ().ToString (from, Out.GetStringBuilder ().Length - from);
	}

	/// <summary>Taps until the scene's pages end.</summary>
	public static void TapThrough () {
		for (int i = 0; i < 6; i++) Do ("click TapScreen");
	}

	public static string Output { get { return Out.ToString (); } }
}
