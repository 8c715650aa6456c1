/*
 * On click, raises doBackToMain on the GameControl found on Main Camera.
 */
using UnityEngine;

public class DoBackToMain : MonoBehaviour {
	
	private GameControl gameControl;

	void Start() {
		gameControl = GameObject.Find ("Main Camera").GetComponent<GameControl> ();
	}

	void OnClick() {
		
		gameControl.doBackToMain = true;
	}
}
