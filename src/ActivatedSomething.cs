/*
 * Activates the assigned object once setTime seconds have passed after this component starts.
 */
using UnityEngine;
using System.Collections;

public class ActivatedSomething : MonoBehaviour {
	
	public float setTime;
	public GameObject something;
	
	IEnumerator Start ()
	{
		yield return new WaitForSeconds (setTime);
		something.SetActive (true);
	}
}
