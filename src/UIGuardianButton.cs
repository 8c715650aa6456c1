using UnityEngine;

/// <summary>
/// Character tab on the character page.
/// </summary>
public class UIGuardianButton : MonoBehaviour {
	public UIGuardian	uiGuardian;
	public int			num;

	private void OnClick () {
		// Hands the pick to UIGuardian, which rebuilds the page on its next Update.
		uiGuardian.introductionChange = num;
	}
}
