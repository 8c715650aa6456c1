/*
 * Shows the loading screen for about 14 seconds while the Game scene loads without activating,
 * trying a cloud load when nothing is stored yet, then plays the exit transition and activates the
 * scene.
 */
using UnityEngine;
using System.Collections;

public class CloudLoading : MonoBehaviour {

	public GameObject transitionOut;

	private AsyncOperation async;
	private float t = 0f;

	IEnumerator Start() {

		async = Application.LoadLevelAsync("Game");
		async.allowSceneActivation = false;

		if (PlayerPrefs.GetInt("CloudLoad") == 0 && PlayerPrefs.GetInt("HighestScore") == 0) {
			while (!GPSManager.cloudLoading && t < 140f) {
				GPSManager.Instance.LoadFromCloud();
				t++;
				yield return new WaitForSeconds(0.1f);
			}
			if (GPSManager.cloudLoading) {
				// Pads the wait to 14 s in total; if loading starts on the first pass, t is 1 and
				// the wait is 13.9 s.
				yield return new WaitForSeconds(14f - t * 0.1f);
			}
		} else {
			PlayerPrefs.SetInt ("StoryViewed", 1);
			PlayerPrefs.SetInt("CloudLoad", 1);
			yield return new WaitForSeconds(14f);
		}

		transitionOut.SetActive(true);

		yield return new WaitForSeconds(1f);
		async.allowSceneActivation = true;
		yield return async;
	}
}
