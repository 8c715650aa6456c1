/*
 * Plays sound effect 5 on a repeating timer, first after setFirstTime and then every setRepeatTime
 * seconds. It stops after the setStopValue-th call, which still plays the sound.
 */
using UnityEngine;

public class GetDiamondsShow : MonoBehaviour {
	public float setFirstTime;
	public float setRepeatTime;
	public int setStopValue;
	private int timer;
	
	private void Start () {
		InvokeRepeating("Timer", setFirstTime, setRepeatTime);
	}
	
	private void Timer () {
		timer += 1;
	
		if(timer == setStopValue){
			CancelInvoke("Timer");
		}
	
		MusicControl.seCall = 5;
	}
}
