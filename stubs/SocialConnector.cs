// Stand-in for the SocialConnector plug-in (the phone's share sheet): prints and keeps the last share.
using System;

public static class SocialConnector {
	public static string lastText, lastImage;

	public static void Share (string text) { Share (text, string.Empty, null); }

	public static void Share (string text, string url, string imagePath) {
		lastText = text;
		lastImage = imagePath;
		Console.WriteLine ("[share] " + text + (imagePath == null ? "" : " + " + imagePath));
	}
}
