/*
 * Sets the shared GameControl.playerAttack flag on press down; release does nothing.
 */
using UnityEngine;

public class ButtonAttack : MonoBehaviour {

	void OnPress(bool press) {

		if (press)
			GameControl.playerAttack = true;
	}
}
