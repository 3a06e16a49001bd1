using System.Text;
using UnityEngine;

/// <summary>
/// 文字関連ヘルパー
/// </summary>
public class StringHelper : ScriptableObject
{

    /// <summary>
    /// MD5ハッシュ化
    /// </summary>
    /// <returns>The md ha_string.</returns>
    /// <param name="strToEncrypt">String to encryption.</param>
    public static string MD5 (string strToEncrypt)

    {
        UTF8Encoding ue = new System.Text.UTF8Encoding ();
        byte[] bytes = ue.GetBytes (strToEncrypt);

        // MD5CryptoServiceProviderオブジェクトの作成
        System.Security.Cryptography.MD5CryptoServiceProvider md5 = new System.Security.Cryptography.MD5CryptoServiceProvider ();

        // ハッシュ値を求める

        byte[] hashBytes = md5.ComputeHash (bytes);

        // バイト配列を16進数の文字列に変換

        string hashStr = string.Empty;

        for (int i = 0; i < hashBytes.Length; i++) {
            // Each byte becomes two lowercase hex digits, for example 0x0a becomes "0a". A 16-byte
            // MD5 therefore always gives 32 characters.
            hashStr += System.Convert.ToString (hashBytes [i], 16).PadLeft (2, '0');
        }

        return hashStr.PadLeft (32, '0');
    }

    /// <summary>
    /// Base64に変換
    /// </summary>
    /// <returns>The base64.</returns>
    /// <param name="str">Value.</param>
    public static string ToBase64 (string str)
    {
        // UTF-8 is used both ways, so ToBase64 and FromBase64 round-trip any string.
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes (str);
        return System.Convert.ToBase64String(bytes);
    }
    
    /// <summary>
    /// Base64から文字列に変換
    /// </summary>
    /// <returns>The base64.</returns>
    /// <param name="str">Value.</param>
    public static string FromBase64 (string str)
    {
        // Throws FormatException if the input is not valid Base64.
        byte[] bytes = System.Convert.FromBase64String (str);
        return System.Text.Encoding.UTF8.GetString (bytes);
    }

    /// <summary>
    /// 文字列に一部分を置換する
    /// メモ帳での改行が許されていないので、：と置換
    /// </summary>
    public static string RepString (string str)
    {
        // Every colon becomes CRLF, so the text cannot keep a literal colon.
        return str.Replace (":", "\r\n");
    }

}
