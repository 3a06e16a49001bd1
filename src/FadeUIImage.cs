/*
 * Tweens the alpha of this object's Image from `from` to `to` over tweenDuration seconds, on Start
 * when autoStart is set or whenever Fade is called.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FadeUIImage : MonoBehaviour
{
	public float from;
	public float to;
	public float tweenDuration = 1.0f;
	public bool autoStart;

	void Start()
	{
		if (autoStart)
		{
			Fade();
		}
	}

	public void Fade()
	{
		Hashtable hash =new Hashtable();
		hash.Add("from", from);
		hash.Add("to", to);
		hash.Add("time", tweenDuration);
		// iTween reports each tweened value back by method name, so renaming OnColorUpdated stops
		// the fade.
		hash.Add("onupdate", "OnColorUpdated");
		iTween.ValueTo(gameObject, hash);
	}

	public void Fade(float paramFrom, float paramTo, float paramDuration)
	{
		from = paramFrom;
		to = paramTo;
		tweenDuration = paramDuration;

		Fade();
	}

	void OnColorUpdated(float a)
	{
		Color m_color = GetComponent<Image>().color;
		GetComponent<Image>().color = new Color(m_color.r, m_color.g, m_color.b, a);
	}
}
