// Stand-in for the Android native plugin's message dialog: prints it and records it for tests.
using System;
using System.Collections.Generic;

public class AndroidMessage {
	// Every dialog shown, oldest first (cleared by AndroidInAppPurchaseManager.ResetStandIn).
	public static List<AndroidMessage> shown = new List<AndroidMessage>();

	public string title;
	public string message;

	public static AndroidMessage Create (string title, string message) {
		AndroidMessage m = new AndroidMessage();
		m.title = title;
		m.message = message;
		shown.Add(m);
		Console.WriteLine("[dialog] " + title + ": " + message);
		return m;
	}
}
