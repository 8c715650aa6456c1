/*
 * Shows +2 or +1 by the same IAPItem_3 rule Diamond uses, and places itself over the player by
 * mapping the player's world position to screen and then to UI space, with z forced to 0.
 */
using UnityEngine;

public class DiamondLabel : MonoBehaviour {

	UILabel uiLabel;
	Transform target;

	void Start () {
	
		uiLabel = GetComponent<UILabel> ();
		if(PlayerPrefs.GetInt ("IAPItem_3") == 1) {
			uiLabel.text = "+ 2";
		} else {
			uiLabel.text = "+ 1";
		}

		target = GameObject.FindGameObjectWithTag ("Player").GetComponent<Transform> ();

		transform.position = UICamera.currentCamera.ScreenToWorldPoint (Camera.main.WorldToScreenPoint (target.position));

		transform.position = new Vector3 (transform.position.x, transform.position.y, 0);
	}
}
