/*
 * After a click, turns off this object's click collider for setTimeInterval seconds, so clicks
 * during that time start no new lock.
 */
using UnityEngine;
using System.Collections;

public class PreventMultipleClick : MonoBehaviour {
	public float setTimeInterval;
	private BoxCollider2D buttonTrigger;

	private void Start () {
		buttonTrigger = GetComponent<BoxCollider2D>();
	}

	private void OnClick () {
		if(buttonTrigger.enabled == true)
		StartCoroutine(ButtonLock());
	}

	private IEnumerator ButtonLock () {
		buttonTrigger.enabled = false;
		yield return new WaitForSeconds(setTimeInterval);
		buttonTrigger.enabled = true;
	}
}
