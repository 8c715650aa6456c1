/*
 * On click, raises doStartGame on Main Camera's GameControl and removes its own collider, so the
 * button stops receiving clicks.
 */
using UnityEngine;

public class DoStartGame : MonoBehaviour {
	
	private GameControl gameControl;
	private BoxCollider2D trigger;
	
	void Start() {
		gameControl = GameObject.Find ("Main Camera").GetComponent<GameControl> ();
		trigger = GetComponent<BoxCollider2D> ();
	}

	void OnClick() {
		
		gameControl.doStartGame = true;
		Destroy (trigger);
	}
}
