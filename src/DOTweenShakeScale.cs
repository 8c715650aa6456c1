/*
 * After setTimeSec of real time, starts a single DOTween scale shake and then removes this
 * component so it fires only once.
 */
using UnityEngine;
using DG.Tweening;

public class DOTweenShakeScale : MonoBehaviour {
	public float setTimeSec;
	public float duration;
	public float strength;
	public int vibrato;
	private float timer;

	private void Update () {
		timer += RealTime.deltaTime;

		if(timer >= setTimeSec){
			transform.DOShakeScale(duration, strength, vibrato);
			Destroy(GetComponent("DOTweenShakeScale"));
		}
	}
}
