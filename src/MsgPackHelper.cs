/*
 * Converts objects to and from MessagePack bytes with ObjectPacker, and saves or loads those bytes
 * as plain files under Application.persistentDataPath. Load reverses Save when it is given the
 * same relative path and the packed type.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using MsgPack;
using UnityEngine;

/// <summary>
/// メッセージパック
/// </summary>
public class MsgPackHelper
{

    private static byte[] DesKey;
    private static byte[] DesIV;

    /// <summary>
    /// クラスの初回呼び出し時にキーとIVを生成。ゲーム起動中には毎回使用する可能性があるもと状態のままで確保しておく。
    /// </summary>
    static MsgPackHelper ()
    {
        // A new TripleDES provider generates a random key and IV, so these values differ on each
        // launch.
        TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider ();
        DesKey = tdes.Key;
        DesIV = tdes.IV;
    }

    /// <summary>
    /// MsgPack
    /// 指定のクラスをバイナリ化
    /// </summary>
    /// <param name="value"></param>
    /// <returns></returns>
    public static byte[] Pack (System.Object value)
    {
    	ObjectPacker packer = new ObjectPacker ();
    	return packer.Pack (value);
    }

    /// <summary>
    /// MsgPack
    /// 指定のクラスを指定パスにバイナリを暗号化せずに保存
    /// </summary>
    /// <param name="path"></param>
    /// <param name="value"></param>
    public static void Save (string path, System.Object value)
    {
        byte[] bytes = Pack (value);
        // path is relative and joined with "/", and an existing file is overwritten.
        File.WriteAllBytes (Application.persistentDataPath + "/" + path, bytes);
        Debug.Log ("Saved MsgPack " + Application.persistentDataPath + "/" + path);
    }

    /// <summary>
    /// MsgPack
    /// バイナリを復元
    /// </summary>
    /// <param name="bytes"></param>
    /// <param name="type"></param>
    public static System.Object UnPack (byte[] bytes, Type type)
    {
    	ObjectPacker packer = new ObjectPacker ();
    	// The caller must cast the returned object to type.
    	return packer.Unpack (type, bytes);
    }
    
    /// <summary>
    /// MsgPack
    /// 指定パスのファイルを読み込んで復元
    /// </summary>
    /// <param name="path"></param>
    /// <param name="type"></param>
    public static System.Object Load (string path, Type type)
    {
        if (!File.Exists (Application.persistentDataPath + "/" + path)) {
            // A missing file yields null instead of an exception, so callers must check for null
            // before casting.
            return null;
        }
		var bytes = File.ReadAllBytes (Application.persistentDataPath + "/" + path);
        Debug.Log ("Loaded MsgPack " + Application.persistentDataPath + "/" + path);
		return UnPack (bytes, type);
    }
    
}
