// Stand-in for the native dialog plug-in: the dialog is drawn with the engine's UI under an object
// kept across scene loads (Text DialogMessage, Buttons DialogDecide/DialogCancel or DialogClose);
// a click calls back with true (decide, close) or false (cancel).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DialogManager : MonoBehaviour {
	static DialogManager instance;
	string decideLabel, cancelLabel, closeLabel;
	Action<bool> callback;

	public static DialogManager Instance {
		get {
			if (!instance) {
				var go = new GameObject ("DialogManager");
				DontDestroyOnLoad (go);
				instance = go.AddComponent<DialogManager> ();
			}
			return instance;
		}
	}

	public void SetLabel (string decide, string cancel, string close) {
		decideLabel = decide;
		cancelLabel = cancel;
		closeLabel = close;
	}

	public void ShowSelectDialog (string message, Action<bool> onResult) {
		Show (message, onResult);
		AddButton ("DialogDecide", decideLabel, "OnDecide");
		AddButton ("DialogCancel", cancelLabel, "OnCancel");
	}

	public void ShowSubmitDialog (string message, Action<bool> onResult) {
		Show (message, onResult);
		AddButton ("DialogClose", closeLabel, "OnDecide");
	}

	void Show (string message, Action<bool> onResult) {
		Close ();
		callback = onResult;
		AddText ("DialogMessage", message);
	}

	GameObject AddText (string objectName, string text) {
		var go = new GameObject (objectName);
		go.transform.SetParent (transform, false);
		go.AddComponent<Text> ().text = text;
		return go;
	}

	void AddButton (string objectName, string label, string method) {
		AddText (objectName, label).AddComponent<Button> ().onClick = method;
	}

	void OnDecide () { Answer (true); }

	void OnCancel () { Answer (false); }

	void Answer (bool result) {
		Action<bool> answer = callback;
		Close ();
		answer (result);
	}

	void Close () {
		foreach (Transform child in transform.children.ToArray ()) Destroy (child.gameObject);
	}
}
