/*
 * Refreshes the label with the saved CurrentDiamond count every 0.1 seconds, starting at once.
 */
using UnityEngine;

public class CurrentDiamond : MonoBehaviour {
    private UILabel uiLabel;

    private void Start () {
		uiLabel = GetComponent<UILabel>();
		InvokeRepeating("Display", 0.0f, 0.1f);
    }

	private void Display () {
		uiLabel.text = string.Empty + PlayerPrefs.GetInt("CurrentDiamond");
	}
}
