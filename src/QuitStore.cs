/*
 * Destroys the assigned store UI object when clicked.
 */
using UnityEngine;

public class QuitStore : MonoBehaviour {

	public GameObject storeUI;

	private void OnClick () {
		Destroy(storeUI);
	}
}
