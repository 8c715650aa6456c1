/*
 * Disables the chosen colliders setTime seconds after Start. Each bool flag picks one collider
 * type, which is fetched at start and switched off after the wait.
 */
using UnityEngine;
using System.Collections;

public class AutoDisableTri : MonoBehaviour {
	public float setTime;
	public bool box;
	public bool box2D;
	public bool sphere;
	public bool circle2D;
	private BoxCollider boxTri;
	private BoxCollider2D box2DTri;
	private SphereCollider sphereTri;
	private CircleCollider2D circle2DTri;

	private IEnumerator Start () {
		if(box){
			boxTri = GetComponent<BoxCollider>();
		}
		
		if(box2D){
			box2DTri = GetComponent<BoxCollider2D>();
		}
		
		if(sphere){
			sphereTri = GetComponent<SphereCollider>();
		}
		
		if(circle2D){
			circle2DTri = GetComponent<CircleCollider2D>();
		}
		
		// WaitForSeconds follows Time.timeScale, so the colliders stay enabled for as long as the
		// game is paused at scale 0.
		yield return new WaitForSeconds(setTime);
		
		if(box){
			boxTri.enabled = false;
		}
		
		if(box2D){
			box2DTri.enabled = false;
		}
		
		if(sphere){
			sphereTri.enabled = false;
		}
		
		if(circle2D){
			circle2DTri.enabled = false;
		}
	}
}
