/*
 * Escape spawns the prefab loaded from uiString with sound effect 1, but only while no earlier
 * copy exists and the static backButtonLock is clear.
 */
using UnityEngine;

public class AndroidBackButton : MonoBehaviour {
	public static bool backButtonLock;
	public string uiString;
	private GameObject uiQuit;
	private GameObject uiQuitTemp;

	private void Start () {
		uiQuit = Resources.Load(uiString) as GameObject;
	}

	private void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)){
			if(uiQuitTemp == null && backButtonLock == false){
				MusicControl.seCall = 1;
				uiQuitTemp = Instantiate(uiQuit, transform.position, Quaternion.identity) as GameObject;
			}
		}
	}
}
