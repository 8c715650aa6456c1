/*
 * Each physics step, sets this rotation from the negated x, y and z components of fixedTarget's
 * rotation.
 */
using UnityEngine;

public class AutoRotationFixed : MonoBehaviour {
	public Transform fixedTarget;

	private void FixedUpdate () {
		transform.rotation = Quaternion.Euler(-fixedTarget.rotation.x, -fixedTarget.rotation.y, -fixedTarget.rotation.z);
	}
}
