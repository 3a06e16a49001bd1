// Stand-in for Unity's player loop (not Unity itself): frames, script messages by name, coroutines,
// Invoke, destroys, scene loads, the prefab loader and the console commands that play the game.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using LitJson;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine {

	public static class Player {

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public float at;
			public int frame;
		}

		class Pending {
			public Object target;
			public string method;
			public float at;
		}

		internal static List<GameObject> objects = new List<GameObject> ();
		static List<Routine> routines = new List<Routine> ();
		static List<Pending> invokes = new List<Pending> ();
		static List<Pending> destroys = new List<Pending> ();
		internal static string pendingScene;
		static float time;
		static int frameCount;

		/// <summary>Runs one frame: Starts, Updates, due Invokes, coroutines, delayed destroys, then a pending scene load.</summary>
		public static void Frame (float dt) {
			time += dt;
			frameCount++;
			Time.deltaTime = dt;
			MonoBehaviour[] live = Scripts ();
			foreach (MonoBehaviour b in live) {
				if (!b.started && Alive (b) && b.enabled) {
					b.started = true;
					Call (b, "Start");
				}
			}
			foreach (MonoBehaviour b in live) {
				if (Alive (b) && b.enabled) Call (b, "Update");
			}
			foreach (Pending i in Due (invokes)) {
				if (Alive ((MonoBehaviour)i.target)) Call (i.target, i.method);
			}
			foreach (Routine r in routines.ToArray ()) {
				if (!Alive (r.owner)) routines.Remove (r);
				else if (r.frame < frameCount && r.at <= time) Step (r);
			}
			foreach (Pending d in Due (destroys)) Destroy (d.target);
			if (pendingScene != null) LoadScene ();
		}

		static Pending[] Due (List<Pending> list) {
			Pending[] due = list.Where (p => p.at <= time).ToArray ();
			list.RemoveAll (due.Contains);
			return due;
		}

		static bool Alive (Component c) { return c && c.gameObject.inScene && c.gameObject.activeInHierarchy; }

		static MonoBehaviour[] Scripts () {
			return objects.Where (o => o.activeInHierarchy).SelectMany (o => o.components.OfType<MonoBehaviour> ()).ToArray ();
		}

		/// <summary>Calls a script's method by name, private ones too; an exception is printed and play goes on.</summary>
		internal static bool Call (object target, string method, object arg = null) {
			MethodInfo m = FindMethod (target.GetType (), method, arg == null ? 0 : 1);
			if (m == null) return false;
			try {
				m.Invoke (target, m.GetParameters ().Length == 0 ? null : new[] { arg });
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException);
			}
			return true;
		}

		static MethodInfo FindMethod (Type type, string method, int argCount) {
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
				MethodInfo[] found = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where (m => m.Name == method).ToArray ();
				if (found.Length > 0) return found.FirstOrDefault (m => m.GetParameters ().Length == argCount) ?? found [0];
			}
			return null;
		}

		internal static void Enter (GameObject go) {
			foreach (GameObject o in go.Tree ()) {
				o.inScene = true;
				objects.Add (o);
			}
			Wake (go);
		}

		/// <summary>Awake for every script under go that is active and never woke.</summary>
		internal static void Wake (GameObject go) {
			foreach (GameObject o in go.Tree ().ToArray ()) {
				foreach (Component c in o.components.ToArray ()) {
					if (c.awoken || !c || !o.activeInHierarchy) continue;
					c.awoken = true;
					Call (c, "Awake");
				}
			}
		}

		/// <summary>
		/// Enters the given object into the scene and hands back that same object; Unity's
		/// Object.Instantiate makes a copy and leaves the original untouched.
		/// </summary>
		internal static GameObject Instantiate (GameObject original) {
			if (!original.inScene) Enter (original);
			return original;
		}

		/// <summary>
		/// Takes effect at once, and no OnDisable or OnDestroy is called: the component or the
		/// whole tree leaves the lists and reads as destroyed straight away. Unity defers
		/// destruction to the end of the current frame and sends OnDisable and OnDestroy to the
		/// scripts.
		/// </summary>
		internal static void Destroy (Object obj) {
			if (!obj) return;
			var go = obj as GameObject;
			if (go == null) {
				obj.destroyed = true;
				((Component)obj).gameObject.components.Remove ((Component)obj);
				return;
			}
			go.transform.SetParent (null, false);
			foreach (GameObject o in go.Tree ().ToArray ()) {
				o.destroyed = true;
				o.components.ForEach (c => c.destroyed = true);
				objects.Remove (o);
			}
		}

		internal static void DestroyLater (Object obj, float delay) {
			destroys.Add (new Pending { target = obj, at = time + delay });
		}

		internal static void Invoke (MonoBehaviour owner, string method, float delay) {
			invokes.Add (new Pending { target = owner, method = method, at = time + delay });
		}

		/// <summary>Runs to the first yield; null or a number resumes next frame, WaitForSeconds after that much game time.</summary>
		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator body) {
			var r = new Routine { owner = owner, body = body };
			routines.Add (r);
			Step (r);
			return new Coroutine ();
		}

		static void Step (Routine r) {
			bool more = false;
			try {
				more = r.body.MoveNext ();
			} catch (Exception e) {
				Console.WriteLine (e);
			}
			if (!more) {
				routines.Remove (r);
				return;
			}
			// Only WaitForSeconds delays a routine here. Any other yielded value, such as a nested
			// Coroutine or a WWW, resumes it on the next frame. Unity instead waits for the nested
			// coroutine to finish or for the download to complete.
			var wait = r.body.Current as WaitForSeconds;
			r.at = time + (wait == null ? 0f : wait.seconds);
			r.frame = frameCount;
		}

		static void LoadScene () {
			string scene = pendingScene;
			pendingScene = null;
			foreach (GameObject root in objects.Where (o => o.transform.parent == null && !o.keep).ToArray ()) Destroy (root);
			foreach (string prefab in SceneManager.scenes [scene]) Instantiate (Resources.Load<GameObject> (prefab));
		}

		/// <summary>Destroys everything and forgets all timers (for tests).</summary>
		public static void Reset () {
			foreach (GameObject o in objects.ToArray ()) Destroy (o);
			routines.Clear ();
			invokes.Clear ();
			destroys.Clear ();
			pendingScene = null;
		}

		/// <summary>Runs frames in real time and each line read as a command, until quit or the end of input.</summary>
		public static void Run (TextReader input) {
			var lines = new BlockingCollection<string> ();
			new Thread (() => {
				string line;
				while ((line = input.ReadLine ()) != null) lines.Add (line);
				lines.CompleteAdding ();
			}) { IsBackground = true }.Start ();
			Stopwatch clock = Stopwatch.StartNew ();
			double last = 0;
			while (true) {
				string line;
				while (lines.TryTake (out line)) {
					Command (line);
					if (line.Trim () == "quit") return;
				}
				if (lines.IsCompleted) {
					Command ("quit");
					return;
				}
				double now = clock.Elapsed.TotalSeconds;
				Frame ((float)(now - last));
				last = now;
				Thread.Sleep (30);
			}
		}

		public static void Command (string line) {
			string[] words = line.Trim ().Split (new[] { ' ' }, 3);
			GameObject target = words.Length > 1 ? GameObject.Find (words [1]) : null;
			switch (words [0]) {
			case "click":
				if (target) Click (target);
				else Console.WriteLine ("nothing named " + (words.Length > 1 ? words [1] : ""));
				break;
			case "type":
				if (target) target.GetComponent<Text> ().text = words.Length > 2 ? words [2] : "";
				break;
			case "look":
				Look ();
				break;
			case "pause":
			case "resume":
				foreach (MonoBehaviour b in Scripts ()) Call (b, "OnApplicationPause", words [0] == "pause");
				break;
			case "quit":
				foreach (MonoBehaviour b in Scripts ()) Call (b, "OnApplicationQuit");
				break;
			case "":
				break;
			default:
				Console.WriteLine ("commands: click NAME, type NAME TEXT, look, pause, resume, quit");
				break;
			}
		}

		/// <summary>OnMouseDown, then the Button's onClick ("Method" or "Method 2") to the nearest script that has it.</summary>
		static void Click (GameObject target) {
			target.SendMessage ("OnMouseDown");
			Button button = target.GetComponent<Button> ();
			if (!button || !button.interactable || string.IsNullOrEmpty (button.onClick)) return;
			string[] call = button.onClick.Split (' ');
			object arg = call.Length > 1 ? (object)int.Parse (call [1]) : null;
			for (Transform t = target.transform; t != null; t = t.parent) {
				foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour> ().ToArray ()) {
					if (Call (b, call [0], arg)) return;
				}
			}
		}

		static void Look () {
			foreach (GameObject root in objects.Where (o => o.transform.parent == null && o.activeInHierarchy).ToArray ()) {
				foreach (GameObject o in root.Tree ().Where (o => o.activeInHierarchy)) {
					Text text = o.GetComponent<Text> ();
					if (o.GetComponent<Button> ()) Console.WriteLine ("[" + o.name + "] " + (text ? text.text : ""));
					else if (text && text.enabled) Console.WriteLine (o.name + ": " + text.text);
				}
			}
		}

		/// <summary>Builds a prefab's object tree outside the scene, then binds the empty object fields by name.</summary>
		internal static GameObject BuildPrefab (string json) {
			GameObject root = Build (JsonMapper.ToObject (json));
			GameObject[] tree = root.Tree ().ToArray ();
			foreach (Component c in tree.SelectMany (o => o.components)) {
				foreach (FieldInfo f in c.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
					bool objectField = f.FieldType == typeof(GameObject) || typeof(Component).IsAssignableFrom (f.FieldType);
					GameObject match = tree.FirstOrDefault (o => o.name == f.Name);
					if (!objectField || f.GetValue (c) != null || match == null) continue;
					f.SetValue (c, f.FieldType == typeof(GameObject) ? (object)match : match.GetComponent (f.FieldType));
				}
			}
			return root;
		}

		static GameObject Build (JsonData data) {
			var go = new GameObject ((string)data ["name"], false);
			foreach (string key in data.Keys) {
				if (key == "position") {
					go.transform.localPosition = new Vector3 (Number (data [key] [0]), Number (data [key] [1]), 0);
				} else if (key == "children") {
					foreach (JsonData child in data [key]) Build (child).transform.SetParent (go.transform, false);
				} else if (key != "name") {
					Type type = typeof(Player).Assembly.GetTypes ().First (t => t.Name == key && typeof(Component).IsAssignableFrom (t));
					Component c = go.GetComponent (type) ?? go.Add (type);
					SetFields (c, data [key]);
				}
			}
			return go;
		}

		static void SetFields (object target, JsonData values) {
			foreach (string key in values.Keys) {
				FieldInfo f = target.GetType ().GetField (key, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
				f.SetValue (target, Value (values [key], f.FieldType));
			}
		}

		static object Value (JsonData v, Type type) {
			if (v.IsObject) {
				object value = Activator.CreateInstance (type);
				SetFields (value, v);
				return value;
			}
			if (v.IsString) return typeof(Object).IsAssignableFrom (type) ? Resources.Load ((string)v, type) : (string)v;
			if (v.IsBoolean) return (bool)v;
			return Convert.ChangeType (Number (v), type, CultureInfo.InvariantCulture);
		}

		static float Number (JsonData v) { return float.Parse (v.ToJson (), CultureInfo.InvariantCulture); }
	}
}
