// Stand-in for the NGUI UI kit: UICamera, the UI camera and its touch events (OnPress, OnClick).
using UnityEngine;

// Put it with a Camera on the UI camera object. The host presses and clicks through Press and Click.
public class UICamera : MonoBehaviour {
	static UICamera lastTouch;

	// The camera that sent the last touch, else the first UI camera in the scene.
	public static Camera currentCamera {
		get {
			UICamera cam = lastTouch;
			if (cam == null)
				cam = Object.FindObjectOfType<UICamera> ();
			return cam == null ? null : cam.GetComponent<Camera> ();
		}
	}

	// Host: sends OnPress(pressed) to go as NGUI's camera does; false if go cannot receive touches.
	public static bool Press (GameObject go, bool pressed) {
		if (!CanTouch (go))
			return false;
		Touched (go);
		go.SendMessage ("OnPress", pressed);
		return true;
	}

	// Host: a tap on go: OnPress(true), OnPress(false), then OnClick.
	public static bool Click (GameObject go) {
		if (!CanTouch (go))
			return false;
		Touched (go);
		go.SendMessage ("OnPress", true);
		go.SendMessage ("OnPress", false);
		go.SendMessage ("OnClick");
		return true;
	}

	// Host: forget the last touch camera.
	public static void ResetStandIn () {
		lastTouch = null;
	}

	// Only an active object with an enabled collider is hit by NGUI's ray.
	static bool CanTouch (GameObject go) {
		if (go == null || !go.activeInHierarchy)
			return false;
		return Enabled (go.GetComponent<BoxCollider2D> ()) || Enabled (go.GetComponent<CircleCollider2D> ())
			|| Enabled (go.GetComponent<BoxCollider> ()) || Enabled (go.GetComponent<SphereCollider> ());
	}

	static bool Enabled (Collider2D c) { return c != null && c.enabled; }
	static bool Enabled (Collider c) { return c != null && c.enabled; }

	// The sender is the UI camera under the same root as go, else the first one.
	static void Touched (GameObject go) {
		Transform root = Root (go.transform);
		UICamera[] cams = Object.FindObjectsOfType<UICamera> ();
		lastTouch = null;
		foreach (UICamera cam in cams) {
			if (cam != null && Root (cam.transform) == root) {
				lastTouch = cam;
				return;
			}
		}
		if (cams.Length > 0)
			lastTouch = cams [0];
	}

	static Transform Root (Transform t) {
		while (t.parent != null)
			t = t.parent;
		return t;
	}
}
