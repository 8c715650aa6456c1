/*
 * On click, disables each of the three button colliders that is assigned and skips the unassigned
 * ones, so those buttons stop taking clicks.
 */
using UnityEngine;

public class ButtonCancel : MonoBehaviour {
	public BoxCollider2D button01;
	public BoxCollider2D button02;
	public BoxCollider2D button03;

	private void OnClick () {
		if(button01 != null){
			button01.enabled = false;
		}
		if(button02 != null){
			button02.enabled = false;
		}
		if(button03 != null){
			button03.enabled = false;
		}
	}
}
