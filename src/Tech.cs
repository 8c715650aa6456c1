/*
 * Pickup that goes live after a delay. A player touching it spawns the prefab at path, with camera
 * shake and sound, and the pickup removes itself. It also removes itself after setDestroyTime more
 * seconds or once GameControl.enemyTimer is 0 or less.
 */
using UnityEngine;
using System.Collections;

public class Tech : MonoBehaviour {
	
	public float setStartAttractTime = 1;
	public float setDestroyTime = 4;
	public string path = "Particle/";
	private bool startAttract;
	public bool atHere;
	private BoxCollider2D boxCollider2D;
	private GameObject something;
	
	IEnumerator Start ()
	{
		boxCollider2D = GetComponent <BoxCollider2D> ();
		something = Resources.Load <GameObject> (path);
		// The collider stays off until this delay ends, so early touches never reach the trigger.
		yield return new WaitForSeconds (setStartAttractTime);
		boxCollider2D.enabled = true;
		startAttract = true;
		yield return new WaitForSeconds (setDestroyTime);
		
		ClearDestroy ();
	}
	
	void Update ()
	{
		if (GameControl.enemyTimer <= 0)
			ClearDestroy ();
	}
	
	void OnTriggerEnter2D (Collider2D obj)
	{
		if (obj.gameObject.tag == "Player" && startAttract)
		{
			// When atHere is set, the effect spawns at the pickup. Otherwise it spawns at the
			// world origin.
			if (atHere)
				Instantiate (something, transform.position, Quaternion.identity);
			else
				Instantiate (something, new Vector2 (0, 0), Quaternion.identity);
			
			FeedbackControl.shakeCamera = 3;
			MusicControl.seCall = 8;
			ClearDestroy ();
		}
	}
	
	void ClearDestroy ()
	{
		something = null;
		Destroy (gameObject);
	}
}
