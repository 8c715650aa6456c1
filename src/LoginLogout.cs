/*
 * Polls sign-in state every fixed step, labelling the button Logout with a green tint or Login
 * with grey and keeping its collider enabled; a click signs out or starts sign-in to match.
 */
using UnityEngine;

public class LoginLogout : MonoBehaviour {

	public BoxCollider2D buttonTri;
	public UISprite uiSprite;
	public UILabel uiLabel;
	
	void FixedUpdate() {

		if (GPSManager.Instance.Authenticated) {
			buttonTri.enabled = true;
			uiSprite.color = new Color(0.69f, 0.796f, 0.235f, 1);
			uiLabel.text = "Logout";
		} else {
			buttonTri.enabled = true;
			uiSprite.color = new Color(0.35f, 0.35f, 0.35f, 1);
			uiLabel.text = "Login";
		}
	}
	void OnClick() {
		       
		if (GPSManager.Instance.Authenticated) {
			GPSManager.Instance.SignOut();
		} else {
			GPSManager.Instance.Authenticate();
		}
			
	}
}
