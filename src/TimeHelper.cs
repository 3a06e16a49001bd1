/*
 * Converts DateTime values to whole seconds since DateTime.MinValue, and formats a count of
 * seconds as a short age label.
 */
using System;
using UnityEngine;

/// <summary>
/// 時間関連のヘルパー
/// </summary>
public class TimeHelper : ScriptableObject
{

    /// <summary>
    ///　起動中のDateTime呼出のDateTimeオブジェクトのtick秒
    /// </summary>
    public static long TickSec ()
    {
        return System.DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
    }

    public static long TickSec (DateTime time)
    {
        return time.Ticks / TimeSpan.TicksPerSecond;
    }

    public static string ShortTime(long time){
        // The limits are 60, 3600 and 86400 seconds, and integer division floors; for example,
        // 7200 gives "2h" and 90000 gives "1d".
        if (time < 60) {
            return "<1m";
        } else if (time < 3600) {
            int min = Mathf.FloorToInt(time / 60);
            return min + "m";
        } else if (time < 3600 * 24) {
            int h = Mathf.FloorToInt(time / 3600);
            return h + "h";
        } else {
            int d = Mathf.FloorToInt(time / (3600 * 24));
            return d + "d";
        }
    }

}
