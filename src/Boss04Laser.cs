/*
 * Laser hit zone: touching the player freezes them for two seconds, clears the combo, shakes the
 * camera and plays a hit sound and particle. With isBoss set, it also flags the Boss04 instance
 * found by name at start.
 */
using UnityEngine;
using System.Collections;

public class Boss04Laser : MonoBehaviour {

	BossAI04 boss04;
	PlayerControl player;

	GameObject freezingParticle;

	public bool isBoss = true;

	float setFreezingTime = 2;

	public string freezingPath = "Particle/Enemy/Boss04/Boss04Giddy";

	IEnumerator Start () {

		if (isBoss) {
			boss04 = GameObject.Find ("Boss04(Clone)").GetComponent <BossAI04>();
		}

		player = GameObject.FindGameObjectWithTag ("Player").GetComponent <PlayerControl>();

		freezingParticle = Resources.Load <GameObject> (freezingPath);

		if (!isBoss) {
			MusicControl.seCall = 11;
		}
		// A boss laser plays its sound after 1.2 s; a non-boss laser plays it at once.
		yield return new WaitForSeconds (1.2f);
		if (isBoss) {
			MusicControl.seCall = 11;
		}
	}

	void OnTriggerEnter2D(Collider2D obj) {

		if (obj.tag == "Player") {
			
			if (isBoss) {
				boss04.hit = true;
			}
			player.freezingTime = setFreezingTime;

			PlayerCombo.combo = 0;
			FeedbackControl.shakeCamera = 3;
			Instantiate (freezingParticle, obj.transform.position, Quaternion.identity);
			MusicControl.seCall = 2;
		}
	}
}
