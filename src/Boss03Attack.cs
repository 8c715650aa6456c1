/*
 * Runs a timed boss attack: after setStandby it switches on the five attack objects one by one,
 * setInterval apart, shaking the camera each time, then destroys itself, while Update pins it at
 * (0, 2.75).
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class Boss03Attack : MonoBehaviour {

	//攻撃物件
	public GameObject obj01;
	public GameObject obj02;
	public GameObject obj03;
	public GameObject obj04;
	public GameObject obj05;

	//ウェイト（振動と出現を待つ）
	public float setStandby;
	//攻撃物件ディスプレイの間
	public float setInterval;
	//終了時間
	public float setEndTime;

	IEnumerator Start () {

		yield return new WaitForSeconds (setStandby);
		obj01.SetActive (true);
		FeedbackControl.shakeCamera = 1;
		yield return new WaitForSeconds (setInterval);
		obj02.SetActive (true);
		FeedbackControl.shakeCamera = 1;
		yield return new WaitForSeconds (setInterval);
		obj03.SetActive (true);
		FeedbackControl.shakeCamera = 1;
		yield return new WaitForSeconds (setInterval);
		obj04.SetActive (true);
		FeedbackControl.shakeCamera = 1;
		yield return new WaitForSeconds (setInterval);
		obj05.SetActive (true);
		FeedbackControl.shakeCamera = 1;

		// This wait is counted from the fifth activation: with standby 1, interval 0.5 and end 2,
		// the objects appear between 1 and 3 s and the attack is destroyed at 3 + 1 + 2.5 + 2 =
		// 8.5 s.
		yield return new WaitForSeconds (setStandby + setInterval * 5 + setEndTime);
		Destroy (gameObject);
	}

	void Update () {
		
		//固定位置保証
		transform.position = new Vector2 (0, 2.75f);
	}
}
