/*
 * Destroys this object once GameControl.enemyTimer drops below zero.
 */
using UnityEngine;

public class RestartCleaner : MonoBehaviour {
	
	private void Update () {
		if(GameControl.enemyTimer < 0){
			Destroy(gameObject);
		}
	}
}
