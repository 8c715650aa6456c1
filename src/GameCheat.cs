/*
 * Adds 1000 to the saved diamond count on each click.
 */
using UnityEngine;

public class GameCheat : MonoBehaviour {

	private void OnClick () {
		PlayerPrefs.SetInt("CurrentDiamond", PlayerPrefs.GetInt("CurrentDiamond") + 1000);
	}
}
