/*
 * Plays the player's entrance. It waits for the position tween to nearly finish, then turns on
 * collisions, shows the landing effect, shakes the camera and plays the hit sound. Finally it
 * removes the tween, the intro particle and itself, so the sequence runs only once.
 */
using UnityEngine;
using System.Collections;

public class PlayerDebut : MonoBehaviour {
	
	private CircleCollider2D cirlceCollider2D;
	private TweenPosition debutTween;
	public GameObject debutParticle01;
	public GameObject debutParticle02;
	
	void Start ()
	{
		cirlceCollider2D = GetComponent <CircleCollider2D> ();
		debutTween = GetComponent <TweenPosition> ();
		
		StartCoroutine (Debut ());
	}
	
	IEnumerator Debut ()
	{
		// Fires 0.05 seconds before the tween's delay plus duration ends, so the landing effects
		// line up with the arrival.
		yield return new WaitForSeconds (debutTween.duration + debutTween.delay - 0.05f);
		cirlceCollider2D.enabled = true;
		debutParticle02.SetActive (true);
		FeedbackControl.shakeCamera = 3;
		MusicControl.seCall = 2;
		Destroy (GetComponent ("TweenPosition"));
		Destroy (debutParticle01);
		Destroy (GetComponent ("PlayerDebut"));
	}
}
