/*
 * Puts the saved best score in this label at start and reads it again two seconds later, so a
 * value stored in that window is shown. A missing key reads as 0.
 */
using UnityEngine;
using System.Collections;

public class HighestScore : MonoBehaviour {
	
	private UILabel uiLabel;
	
	IEnumerator Start ()
	{
		uiLabel = GetComponent <UILabel> ();
		uiLabel.text = "" + PlayerPrefs.GetInt ("HighestScore");
		yield return new WaitForSeconds (2);
		uiLabel.text = "" + PlayerPrefs.GetInt ("HighestScore");
	}
}
