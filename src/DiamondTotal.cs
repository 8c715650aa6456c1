/*
 * Shows stored diamonds plus pending GameControl.getDiamond, e.g. 120 (+5).
 */
using UnityEngine;

public class DiamondTotal : MonoBehaviour {

	UILabel uiLabel;

	void Start () {
	
		uiLabel = GetComponent<UILabel> ();

		uiLabel.text = PlayerPrefs.GetInt ("CurrentDiamond") + " (+" + GameControl.getDiamond + ")";
	}
}
