// Stand-in for the iTween tweening plug-in: ValueTo and MoveTo, linear or eased, advanced by the
// player loop; onupdate is sent by name to onupdatetarget (or the tweened object) every frame.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType { linear, easeInOutSine }

	Hashtable args;
	float elapsed;
	Vector3 start;

	public static Hashtable Hash (params object[] args) {
		var hash = new Hashtable ();
		for (int i = 0; i < args.Length; i += 2) hash [args [i]] = args [i + 1];
		return hash;
	}

	public static void ValueTo (GameObject target, Hashtable args) { target.AddComponent<iTween> ().args = args; }

	public static void MoveTo (GameObject target, Hashtable args) { target.AddComponent<iTween> ().args = args; }

	float Arg (string key, float otherwise) { return args.ContainsKey (key) ? Convert.ToSingle (args [key]) : otherwise; }

	void Start () {
		start = args.Contains ("islocal") ? transform.localPosition : transform.position;
	}

	void Update () {
		elapsed += Time.deltaTime;
		float t = Math.Min (1f, elapsed / Arg ("time", 1f));
		// Any easetype but easeInOutSine, a missing one included, runs linear here; real iTween
		// offers many more curves and uses easeOutExpo when none is given.
		if (EaseType.easeInOutSine.Equals (args ["easetype"])) t = (float)(1 - Math.Cos (Math.PI * t)) / 2;
		var target = (GameObject)args ["onupdatetarget"] ?? gameObject;
		if (args.ContainsKey ("from")) {
			float from = Arg ("from", 0f);
			target.SendMessage ((string)args ["onupdate"], from + (Arg ("to", 0f) - from) * t);
		} else {
			var to = new Vector3 (Arg ("x", start.x), Arg ("y", start.y), Arg ("z", start.z));
			Vector3 now = start + new Vector3 ((to.x - start.x) * t, (to.y - start.y) * t, (to.z - start.z) * t);
			if (args.Contains ("islocal")) transform.localPosition = now;
			else transform.position = now;
			if (args.ContainsKey ("onupdate")) target.SendMessage ((string)args ["onupdate"]);
		}
		if (elapsed >= Arg ("time", 1f)) Destroy (this);
	}
}
