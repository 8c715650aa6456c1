// Stand-in for the Android native plugin's share intent: prints and records each share for tests.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AndroidShare {
	public string caption;
	public string message;
	public int width;
	public int height;
	public string packageFilter;
}

public static class AndroidSocialGate {
	// Every share started, oldest first (cleared by AndroidInAppPurchaseManager.ResetStandIn).
	public static List<AndroidShare> shares = new List<AndroidShare>();

	public static void StartShareIntent (string caption, string message, Texture2D texture, string packageFilter) {
		AndroidShare s = new AndroidShare();
		s.caption = caption;
		s.message = message;
		s.width = texture != null ? texture.width : 0;
		s.height = texture != null ? texture.height : 0;
		s.packageFilter = packageFilter;
		shares.Add(s);
		Console.WriteLine("[share] " + caption + ": " + message + " (" + s.width + "x" + s.height + ")");
	}
}
