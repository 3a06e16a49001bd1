// Stand-in for the Unity engine (not Unity itself): the object model of UnityEngine, GameObject,
// components and transforms, in the plainest form that lets the game's scripts run in a console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>False once destroyed, as Unity's objects compare to null.</summary>
		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }

		public static void Destroy (Object obj) { Player.Destroy (obj); }
		public static void Destroy (Object obj, float delay) { Player.DestroyLater (obj, delay); }
		/// <summary>
		/// Only a GameObject can be cloned here, and any other Object fails the cast, whereas Unity
		/// also clones components (with their object) and other assets.
		/// </summary>
		public static Object Instantiate (Object original) { return Player.Instantiate ((GameObject)original); }
		public static T Instantiate<T> (T original) where T : Object { return (T)Instantiate ((Object)original); }

		public static void DontDestroyOnLoad (Object target) {
			// Marks the topmost parent to be kept, whereas Unity keeps only root objects and just
			// warns for a child.
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			while (go.transform.parent != null) go = go.transform.parent.gameObject;
			go.keep = true;
		}

		public override string ToString () { return name; }
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component> ();
		internal bool inScene, keep;
		bool active = true;
		public readonly Transform transform;

		/// <summary>A GameObject made with new is in the scene; the prefab loader makes them outside it.</summary>
		public GameObject (string name) : this (name, true) { }

		internal GameObject (string name, bool inScene) {
			this.name = name;
			transform = (Transform)Add (typeof(Transform));
			if (inScene) Player.Enter (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value) {
			active = value;
			if (value && inScene) Player.Wake (this);
		}

		/// <summary>
		/// Matches the plain name only, whereas Unity's Find also takes a path such as
		/// Parent/Child.
		/// </summary>
		public static GameObject Find (string name) {
			return Player.objects.FirstOrDefault (o => o.name == name && o.activeInHierarchy);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }

		public Component AddComponent (Type type) {
			Component c = Add (type);
			if (inScene) Player.Wake (this);
			return c;
		}

		internal Component Add (Type type) {
			var c = (Component)Activator.CreateInstance (type, true);
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public Component GetComponent (Type type) { return components.FirstOrDefault (type.IsInstanceOfType); }
		public T GetComponentInChildren<T> () { return GetComponentsInChildren<T> ().FirstOrDefault (); }
		/// <summary>
		/// Includes inactive objects, unlike Unity's default, which skips them.
		/// </summary>
		public T[] GetComponentsInChildren<T> () { return Tree ().SelectMany (o => o.components.OfType<T> ()).ToArray (); }

		/// <summary>This object and all below it, depth first.</summary>
		internal IEnumerable<GameObject> Tree () {
			yield return this;
			foreach (Transform child in transform.children.ToArray ())
				foreach (GameObject o in child.gameObject.Tree ())
					yield return o;
		}

		public void SendMessage (string methodName, object value = null) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour> ().ToArray ()) Player.Call (b, methodName, value);
		}

		public void SendMessageUpwards (string methodName, object value = null) {
			for (Transform t = transform; t != null; t = t.parent) t.gameObject.SendMessage (methodName, value);
		}
	}

	public class Component : Object {
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () { return gameObject.GetComponentInChildren<T> (); }
		public T[] GetComponentsInChildren<T> () { return gameObject.GetComponentsInChildren<T> (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class Coroutine { }

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine (IEnumerator routine) { return Player.StartCoroutine (this, routine); }
		public void Invoke (string methodName, float time) { Player.Invoke (this, methodName, time); }
	}

	public class ScriptableObject : Object { }

	public class Transform : Component {
		internal List<Transform> children = new List<Transform> ();
		Transform parentTransform;
		public Vector3 localPosition;

		public Transform parent { get { return parentTransform; } }

		/// <summary>World position: the parent's position plus localPosition (no rotation or scale).</summary>
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public void SetParent (Transform newParent, bool worldPositionStays) {
			Vector3 world = position;
			if (parentTransform != null) parentTransform.children.Remove (this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add (this);
			if (worldPositionStays) position = world;
		}
	}
}
