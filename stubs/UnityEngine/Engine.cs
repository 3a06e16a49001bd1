// Stand-in for the Unity engine (not Unity itself): values, time, logging, the application, assets
// from the Resources folder, sound, the WWW download (answered from a folder that stands in for the
// game's server), PlayerPrefs, Android's Java bridge and the UI and scene types the scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.Json;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public override string ToString () { return "(" + x + ", " + y + ", " + z + ")"; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf {
		public static int FloorToInt (float f) { return (int)Math.Floor (f); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();
		public static int Range (int min, int max) { return random.Next (min, max); }
	}

	public static class Time {
		/// <summary>
		/// Only a plain field that stays 0 unless something assigns it, whereas Unity's is
		/// read-only and holds the last frame's length.
		/// </summary>
		public static float deltaTime;
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
	}

	public class UnityException : Exception { }

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage (AttributeTargets.Field)]
	public class Tooltip : Attribute { public Tooltip (string tooltip) { } }

	[AttributeUsage (AttributeTargets.Class)]
	public class AddComponentMenu : Attribute { public AddComponentMenu (string menuName) { } }

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application {
		static string dataPath = Environment.GetEnvironmentVariable ("PERSISTENT_DATA_PATH")
			?? Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "Game");

		/// <summary>
		/// Fixed at Android and assignable, whereas Unity's is read-only and reports the platform
		/// the game runs on.
		/// </summary>
		public static RuntimePlatform platform = RuntimePlatform.Android;

		/// <summary>
		/// Settable, taken from PERSISTENT_DATA_PATH or a Game folder under local application data,
		/// with the folder created on each read; Unity's is read-only.
		/// </summary>
		public static string persistentDataPath {
			get { Directory.CreateDirectory (dataPath); return dataPath; }
			set { dataPath = value; }
		}

		public static void OpenURL (string url) { Console.WriteLine ("[open] " + url); }

		/// <summary>No renderer here: writes a blank 1x1 PNG under that name.</summary>
		public static void CaptureScreenshot (string filename) {
			File.WriteAllBytes (Path.Combine (persistentDataPath, filename), Convert.FromBase64String (
				"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII="));
		}
	}

	/// <summary>Kept as JSON in a file under persistentDataPath.</summary>
	public static class PlayerPrefs {
		static string FilePath { get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.json"); } }

		/// <summary>
		/// Every get reads the whole file and every SetString rewrites it at once, whereas Unity
		/// keeps the values in memory and writes them on Save or quit.
		/// </summary>
		static Dictionary<string, string> Read () {
			return File.Exists (FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (FilePath)) : new Dictionary<string, string> ();
		}

		public static string GetString (string key, string defaultValue = "") {
			string value;
			return Read ().TryGetValue (key, out value) ? value : defaultValue;
		}

		public static void SetString (string key, string value) {
			Dictionary<string, string> prefs = Read ();
			prefs [key] = value;
			File.WriteAllText (FilePath, JsonSerializer.Serialize (prefs));
		}
	}

	/// <summary>Assets from the Resources folder beside the program: NAME.prefab, .txt/.json, .png, .wav.</summary>
	public static class Resources {
		public static string root = Path.Combine (AppContext.BaseDirectory, "Resources");

		public static Object Load (string path) { return Load (path, typeof(Object)); }
		public static T Load<T> (string path) where T : Object { return (T)Load (path, typeof(T)); }

		public static Object Load (string path, Type type) {
			Func<string, string> file = ext => File.Exists (Path.Combine (root, path + ext)) ? Path.Combine (root, path + ext) : null;
			if (type.IsAssignableFrom (typeof(GameObject)) && file (".prefab") != null)
				return Player.BuildPrefab (File.ReadAllText (file (".prefab")));
			string text = file (".txt") ?? file (".json");
			if (type.IsAssignableFrom (typeof(TextAsset)) && text != null)
				return new TextAsset { name = path, text = File.ReadAllText (text) };
			if (type.IsAssignableFrom (typeof(Sprite)) && file (".png") != null) {
				Texture2D texture = Texture2D.FromPng (File.ReadAllBytes (file (".png")));
				texture.name = path;
				return Sprite.Create (texture, new Rect (0, 0, texture.width, texture.height), new Vector2 (texture.width / 2f, texture.height / 2f));
			}
			if (type.IsAssignableFrom (typeof(Texture2D)) && file (".png") != null)
				return Texture2D.FromPng (File.ReadAllBytes (file (".png")));
			if (type.IsAssignableFrom (typeof(AudioClip)) && file (".wav") != null)
				return new AudioClip { name = path };
			return null;
		}
	}

	public class TextAsset : Object {
		public string text;
	}

	public class Texture2D : Object {
		public int width, height;

		/// <summary>The size is read from the PNG header; no pixels are kept.</summary>
		internal static Texture2D FromPng (byte[] png) {
			Func<int, int> size = at => (png [at] << 24) | (png [at + 1] << 16) | (png [at + 2] << 8) | png [at + 3];
			return new Texture2D { width = size (16), height = size (20) };
		}
	}

	public class Sprite : Object {
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;

		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { texture = texture, rect = rect, pivot = pivot, name = texture.name };
		}
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool mute;

		public void Play () { Debug.Log ("[sound] " + (clip ? clip.name : "nothing") + (mute ? " (muted)" : "")); }

		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) {
			Debug.Log ("[sound] " + (clip ? clip.name : "nothing") + " at " + position);
		}
	}

	public class Camera : Behaviour {
		/// <summary>
		/// The first active object that carries a Camera, whether or not it is tagged MainCamera,
		/// as Unity requires.
		/// </summary>
		public static Camera main {
			get { return Player.objects.Where (o => o.activeInHierarchy).Select (o => o.GetComponent<Camera> ()).FirstOrDefault (c => c); }
		}
	}

	/// <summary>The game's server stand-in: a URL is answered with the file of WWW.root named as its last path segment.</summary>
	public class WWW {
		public static string root = Environment.GetEnvironmentVariable ("WWW_ROOT");
		public readonly byte[] bytes;
		public readonly string error;

		/// <summary>
		/// The file is read in the constructor, so the download is already done when a coroutine
		/// yields on it, unlike Unity's, which finishes later; without WWW_ROOT every request
		/// fails.
		/// </summary>
		public WWW (string url) {
			string file = root == null ? null : Path.Combine (root, Path.GetFileName (url.Split ('?') [0]));
			if (file != null && File.Exists (file)) bytes = File.ReadAllBytes (file);
			else error = "404 Not Found: " + url;
		}

		public string text { get { return bytes == null ? string.Empty : Encoding.UTF8.GetString (bytes); } }
		public Texture2D texture { get { return Texture2D.FromPng (bytes); } }
	}

	/// <summary>Android's Java bridge: prints the call it would make.</summary>
	public class AndroidJavaObject {
		protected readonly string className;
		public AndroidJavaObject (string className) { this.className = className; }

		/// <summary>
		/// Always gives default(T), null for references, whereas Unity reads the Java field.
		/// </summary>
		public T GetStatic<T> (string fieldName) {
			Console.WriteLine ("[java] " + className + "." + fieldName);
			return default(T);
		}

		public void CallStatic (string methodName, params object[] args) {
			Console.WriteLine ("[java] " + className + "." + methodName + "(" + args.Length + " args)");
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		public AndroidJavaClass (string className) : base (className) { }
	}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = string.Empty;
		public Color color = new Color (1, 1, 1, 1);
	}

	public class Image : Behaviour {
		public Color color = new Color (1, 1, 1, 1);
		public Sprite sprite;
		public void SetNativeSize () { }
	}

	/// <summary>onClick names the handler: "Method" or "Method 2" (an int argument).</summary>
	public class Button : Behaviour {
		public bool interactable = true;
		public string onClick;
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		/// <summary>Each scene's root prefabs, as the editor's scenes hold them.</summary>
		public static Dictionary<string, string[]> scenes = new Dictionary<string, string[]> ();

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadScene (string sceneName) { Player.pendingScene = sceneName; }
	}
}
