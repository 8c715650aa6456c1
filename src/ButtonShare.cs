using UnityEngine;
using System.Collections;

public class ButtonShare : MonoBehaviour {

	IEnumerator OnClick () {

		// The screen can only be read once the frame has been drawn.
		yield return new WaitForEndOfFrame ();

		int w = Screen.width, h = Screen.height;

		Texture2D tex = new Texture2D (w, h, TextureFormat.RGB24, false);

		// ReadPixels copies the current frame into the texture, and Apply must run before the
		// texture is shared.
		tex.ReadPixels (new Rect(0, 0, w, h), 0, 0);
		tex.Apply();
		AndroidSocialGate.StartShareIntent("Share Intent", "ლ(́◉◞౪◟◉‵ლ) Google Play: https://play.google.com/store/apps/details?id=com.example.game", tex, string.Empty);

		Destroy (tex);
	}
}
