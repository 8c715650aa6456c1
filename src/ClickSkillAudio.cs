/*
 * On click, posts the numbered camera shake and sound effect requests to the shared controls.
 */
using UnityEngine;

public class ClickSkillAudio : MonoBehaviour {
	public int shakeNumber;
	public int soundEffectNumber;

	private void OnClick () {
		FeedbackControl.shakeCamera = shakeNumber;
		MusicControl.seCall = soundEffectNumber;
	}
}
