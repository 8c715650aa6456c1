/*
 * Destroys its own GameObject setTime seconds after Start, measured in scaled game time.
 */
using UnityEngine;
using System.Collections;

public class AutoDestroyObj : MonoBehaviour {
	public float setTime;

	private IEnumerator Start () {
		yield return new WaitForSeconds(setTime);
		Destroy(gameObject);
	}
}
