// The start: stands in for what the Unity editor's scenes and build settings hold, then plays the
// game in the console (see README.md for the commands).
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program {

	/// <summary>Each scene's root prefabs, as the editor's scenes list them.</summary>
	public static void SetUpScenes () {
		SceneManager.scenes ["Splash"] = new[] { "AdsController", "LocalNotificationManager", "SocialSend", "GoodAdReceiver", "BGMManager", "Splash" };
		SceneManager.scenes ["Main"] = new[] { "Main" };
	}

	public static void Main () {
		Console.OutputEncoding = System.Text.Encoding.UTF8;
		SetUpScenes ();
		SceneManager.LoadScene ("Splash");
		Player.Run (Console.In);
	}
}
