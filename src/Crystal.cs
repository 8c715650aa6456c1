/*
 * When an Enemy-tagged collider enters the trigger, spawns a CrystalPower particle here and sets
 * camera shake to 3.
 */
using UnityEngine;

public class Crystal : MonoBehaviour {
	
	GameObject crystalPowerParticle;

	void Start() {
		crystalPowerParticle = Resources.Load<GameObject> ("Particle/CrystalPower");
	}

	void OnTriggerEnter2D(Collider2D obj) {

		if (obj.gameObject.tag == "Enemy") {
			Instantiate(crystalPowerParticle, this.transform.position, Quaternion.identity);

			FeedbackControl.shakeCamera = 3;
		}
	}
}
