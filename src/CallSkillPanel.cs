/*
 * On click, loads a prefab from a fixed Resources path and spawns it at this position once the
 * current frame ends.
 */
using UnityEngine;
using System.Collections;

public class CallSkillPanel : MonoBehaviour {
	public UIGuardian uiGuardian;
	private GameObject something;

	private void OnClick () {
		StartCoroutine(Call());
	}

	private IEnumerator Call () {
		something = Resources.Load("Others/UI Check/UI Check Player Skill") as GameObject;
		
		yield return new WaitForEndOfFrame();
		
		Instantiate(something, transform.position, Quaternion.identity);
	}
}
