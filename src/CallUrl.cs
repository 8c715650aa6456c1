/*
 * Opens the configured url through Application.OpenURL when clicked.
 */
using UnityEngine;

public class CallUrl : MonoBehaviour {
	public string url = "http://";

	private void OnClick () {
		Application.OpenURL(url);
	}
}
