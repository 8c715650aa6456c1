/*
 * Sets the shared back-button lock on start and clears it when this object is clicked.
 */
using UnityEngine;

public class AndroidBackButtonControl : MonoBehaviour {

	private void Start () {
		AndroidBackButton.backButtonLock = true;
	}

	private void OnClick () {
		AndroidBackButton.backButtonLock = false;
	}
}
