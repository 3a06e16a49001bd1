// Stand-in for the Easy Save 2 plug-in: saved byte arrays are files in persistentDataPath.
using System.IO;
using UnityEngine;

public static class ES2 {
	static string FilePath (string path) { return Path.Combine (Application.persistentDataPath, path); }

	public static void Save (byte[] bytes, string path) { File.WriteAllBytes (FilePath (path), bytes); }

	public static bool Exists (string path) { return File.Exists (FilePath (path)); }

	public static T[] LoadArray<T> (string path) { return (T[])(object)File.ReadAllBytes (FilePath (path)); }
}
