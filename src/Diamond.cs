/*
 * A diamond pickup first drifts to a random point within one unit on each axis. After a delay it
 * enables its collider and homes in on the player once in range, and the magnet rune level widens
 * that range. Touching the player adds one or two diamonds, spawns a pickup effect and plays a
 * sound. It also destroys itself after a timeout, or whenever GameControl.enemyTimer is not
 * positive.
 */
using UnityEngine;
using System.Collections;

public class Diamond : MonoBehaviour {

	public float setStartAttractTime = 1f;
	public float setDistance = 0.75f;
	public float setIncrementRateOneSecTime = 1f;
	public float setDestroyTime = 4f;
	
	private bool startAttract;
	private bool attracting;
	private float attractTime;
	private Transform player;
	private float dis;
	private Vector2 v2;
	private float motionTime;
	private BoxCollider2D boxCollider2D;
	private GameObject getDiamond;

	// 一開始Diamond會先散開幾秒鐘，再開始吸向玩家
	IEnumerator Start() {

		player = GameObject.FindGameObjectWithTag ("Player").GetComponent<Transform> ();
		boxCollider2D = GetComponent<BoxCollider2D> ();
		getDiamond = Resources.Load<GameObject> ("Item/Get Diamond");

		transform.rotation = Quaternion.Euler (0, 0, 45);

		// Levels 1 to 9 raise the range from 0.9 to 2.5 in steps of 0.2; any other level keeps the
		// inspector value.
		if (PlayerPrefs.GetInt ("RuneMagnetON") == 1) {
			if(PlayerPrefs.GetInt ("RuneMagnet") == 1) {
				setDistance = 0.9f;
			} else if(PlayerPrefs.GetInt ("RuneMagnet") == 2) {
				setDistance = 1.1f;
			} else if(PlayerPrefs.GetInt ("RuneMagnet") == 3) {
				setDistance = 1.3f;
			} else if(PlayerPrefs.GetInt ("RuneMagnet") == 4) {
				setDistance = 1.5f;
			} else if(PlayerPrefs.GetInt ("RuneMagnet") == 5) {
				setDistance = 1.7f;
			} else if(PlayerPrefs.GetInt ("RuneMagnet") == 6) {
				setDistance = 1.9f;
			} else if(PlayerPrefs.GetInt ("RuneMagnet") == 7) {
				setDistance = 2.1f;
			} else if(PlayerPrefs.GetInt ("RuneMagnet") == 8) {
				setDistance = 2.3f;
			} else if(PlayerPrefs.GetInt ("RuneMagnet") == 9) {
				setDistance = 2.5f;
			}
		}
		
		v2 = new Vector2(Random.Range(transform.position.x - 1f, transform.position.x + 1f), Random.Range(transform.position.y - 1f, transform.position.y + 1f));
		
		yield return new WaitForSeconds(setStartAttractTime);
		boxCollider2D.enabled = true;
		startAttract = true;

		// Counted from the end of the drift, so the default lifetime is 1 + 4 = 5 s unless the
		// diamond is collected or cleared sooner.
		yield return new WaitForSeconds(setDestroyTime);
		ClearDestroy ();
	}

	void FixedUpdate() {

		// Once enemyTimer is zero or below, every diamond vanishes uncollected on its next fixed
		// step.
		if (GameControl.enemyTimer > 0) {
			
			if (startAttract) {
				dis = (player.transform.position - transform.position).sqrMagnitude;
				
				// Compares squared distances to avoid a square root; attracting latches, so the
				// diamond keeps following even if the player moves back out of range.
				if ((dis <= setDistance * setDistance) || attracting) {
					attracting = true;
					// 0.02 matches the default fixed timestep; at rate 1 the factor reaches 1
					// after 50 steps, and Mathf.Lerp clamps, so the diamond then sits on the
					// player.
					attractTime += setIncrementRateOneSecTime * 0.02f;
					transform.position = new Vector2 (Mathf.Lerp (transform.position.x, player.transform.position.x, attractTime), Mathf.Lerp (transform.position.y, player.transform.position.y, attractTime));
				}
			} else if (motionTime <= 1f) {
				// Lerps from the current position each step, so the drift eases out; motionTime
				// passes 1 after 2 s.
				motionTime += Time.deltaTime * 0.5f;
				transform.position = new Vector2 (Mathf.Lerp (transform.position.x, v2.x, motionTime), Mathf.Lerp (transform.position.y, v2.y, motionTime));
			}
		} else {
			ClearDestroy();
		}
	}

	void OnTriggerEnter2D(Collider2D obj) {

		if (obj.gameObject.tag == "Player") {

			if(PlayerPrefs.GetInt ("IAPItem_3") == 1) {
				GameControl.getDiamond += 2;
			} else {
				GameControl.getDiamond++;
			}

			Instantiate(getDiamond, transform.position, Quaternion.identity);

			MusicControl.seCall = 5;
			ClearDestroy();
		}
	}

	void ClearDestroy() {
		getDiamond = null;
		Destroy (gameObject);
	}
}
