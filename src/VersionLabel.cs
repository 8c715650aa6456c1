/*
 * Sets the label to the app version with a "v" prefix.
 */
using UnityEngine;

public class VersionLabel : MonoBehaviour {
	private UILabel uiLabel;

	private void Start () {
		uiLabel = GetComponent<UILabel>();
		uiLabel.text = "v" + Application.version;
	}
}
