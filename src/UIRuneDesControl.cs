/*
 * Shows the rune description chosen through labelChange. Each frame, a nonzero value hides all six
 * labels, shows the matching one, stores it in select and is cleared. RuneLevelUp reads select to
 * pick the rune and its price.
 */
using UnityEngine;

public class UIRuneDesControl : MonoBehaviour {
	public int			labelChange;
	public int			select;
	public GameObject	label00;
	public GameObject	label01;
	public GameObject	label02;
	public GameObject	label03;
	public GameObject	label04;
	public GameObject	label05;

	// Update is called once per frame
	void Update(){
		// Values above 5 still hide every label, leave select unchanged and are cleared.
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
	}
}
