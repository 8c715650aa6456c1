/*
 * Requests sound effect whichSE from MusicControl when clicked.
 */
using UnityEngine;

public class Click : MonoBehaviour {
	public int whichSE = 1;

	private void OnClick () {
		MusicControl.seCall = whichSE;
	}
}
