/*
 * Tracks which diamond-store tab is shown. Other scripts write labelChange, and Display, polled
 * every 0.1 s, acts on it once: it hides all seven labels, shows the matching one, copies the
 * value into select and resets labelChange to 0. label00 is only ever hidden here.
 */
using UnityEngine;

public class UIDiamond : MonoBehaviour {
	public int labelChange;
	public int select;
	public GameObject label00;
	public GameObject label01;
	public GameObject label02;
	public GameObject label03;
	public GameObject label04;
	public GameObject label05;
	public GameObject label06;

	private void Start(){
		InvokeRepeating ("Display", 0, 0.1f);
	}

	void Display () {
		// Values above 6 still hide every label, leave select unchanged and are cleared.
		if (labelChange != 0) {
			CloseAll();
			if (labelChange == 1) {
				label01.SetActive(true);
				select = 1;
			} else if (labelChange == 2) {
				label02.SetActive(true);
				select = 2;
			}else if (labelChange == 3) {
				label03.SetActive(true);
				select = 3;
			}else if (labelChange == 4) {
				label04.SetActive(true);
				select = 4;
			}else if (labelChange == 5) {
				label05.SetActive(true);
				select = 5;
			}else if (labelChange == 6) {
				label06.SetActive(true);
				select = 6;
			}
			labelChange = 0;
		}
	}

	// Close all label.
	private void CloseAll(){
		label00.SetActive (false);
		label01.SetActive (false);
		label02.SetActive (false);
		label03.SetActive (false);
		label04.SetActive (false);
		label05.SetActive (false);
		label06.SetActive (false);
	}
}
