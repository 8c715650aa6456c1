/*
 * On the application pause message, opens the pause UI once, but only if enemyTimer is above zero,
 * crystalHP equals 1 and time is not already stopped.
 */
using UnityEngine;

public class AutoPause : MonoBehaviour {
	private GameObject pause;
	private GameObject temp;

	private void Start () {
		pause = Resources.Load("Others/UI Pause") as GameObject;
	}

	private void OnApplicationPause () {
		if(temp == null && GameControl.enemyTimer > 0 && GameControl.crystalHP == 1 && Time.timeScale != 0){
			temp = Instantiate(pause, transform.position, Quaternion.identity) as GameObject;
		}
	}
}
