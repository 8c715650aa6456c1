using UnityEngine;

/// <summary>
/// Resume button of the pause panel: the game and its music stand still while the panel is up.
/// ClickDestroy beside it removes the panel.
/// </summary>
public class UIPause : MonoBehaviour {

	private void Start () {
		Time.timeScale = 0;
		MusicControl.audioPause = true;
	}

	private void OnClick () {
		Time.timeScale = 1;
		MusicControl.audioPause = false;
	}
}
