/*
 * Plays a sound effect by loading the named AudioClip from Resources and playing it once at the
 * main camera.
 */
using UnityEngine;

/// <summary>
/// 効果音をならす
/// </summary>
public class SEManager {

    public static void Play (string clipName)
    {
        AudioClip audioClip = (AudioClip)Resources.Load (clipName, typeof(AudioClip));
        AudioSource.PlayClipAtPoint (audioClip, Camera.main.gameObject.transform.position);
    }

}
