/*
 * Grants a one-time diamond bonus for each ver. If the saved CompensationVersion is below ver, it
 * records ver, shows the amount and credits the diamonds while the set deadline is still ahead.
 * Players with no HighestScore get nothing unless forEveryone is set. Every path that grants no
 * credit destroys this object.
 */
using UnityEngine;
using System;

public class Compensation : MonoBehaviour {
	public UILabel uiLabel;
	public bool forEveryone;
	public int diamonds;
	public int ver = 1;
	public int year = 2015;
	public int month;
	public int day;
	public int hour;
	public int min;
	public int sec;
	private DateTime setDateTime;
	private DateTime timeNow;
	private DateTime timeSpan;

	private void Start () {
		if(PlayerPrefs.GetInt("CompensationVersion") < ver){
			setDateTime = new DateTime(year, month, day, hour, min, sec);
		    timeNow = System.DateTime.Now;
		    TimeSpan remaining = setDateTime - timeNow;
		
			uiLabel.text = "x " + diamonds;
			
		    // Saved before the deadline check, so an expired or ineligible grant is never tried
		    // again for this ver.
		    PlayerPrefs.SetInt("CompensationVersion", ver);
		
		    if(remaining.TotalSeconds > 0){
				if(forEveryone){
		        	PlayerPrefs.SetInt("CurrentDiamond", PlayerPrefs.GetInt("CurrentDiamond") + diamonds);
				}else{
		        	if(PlayerPrefs.GetInt("HighestScore") != 0){
		        		PlayerPrefs.SetInt("CurrentDiamond", PlayerPrefs.GetInt("CurrentDiamond") + diamonds);
		        	}else{
		        		Destroy(gameObject);
		        	}
				}
		    }else{
		        Destroy(gameObject);
		    }
		}else{
		    Destroy(gameObject);
		}
	}
}
