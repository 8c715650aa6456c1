/*
 * Confirmation panel for upgrading the skill of the guardian selected in the store's UIGuardian.
 * Start finds that component by hierarchy path, waits 0.2 s, then writes a prompt whose wording
 * depends on whether guardian 3 is selected and on the stored language. A click with at least 750
 * diamonds takes them, raises "Skill_<select>" by one, makes that guardian the current player,
 * saves locally and to the cloud, and checks the skill achievements. Both panels are destroyed
 * afterwards, whether or not the purchase went through.
 */
using UnityEngine;
using System.Collections;

public class SkillLevelUpButton : MonoBehaviour {
	public UILabel		label;
	public GameObject	uiCheckPanel;

	private UIGuardian	uiGuardian;

	// Use this for initialization
	private IEnumerator Start () {
	
		uiGuardian = GameObject.Find ("/UI Root/UI Store(Clone)/UI Guardian(Clone)").GetComponent<UIGuardian> ();
		
		yield return new WaitForSeconds (0.2f);
		
		if (uiGuardian.select != 3) {
			if (PlayerPrefs.GetString ("CurrentLanguage") == "en_US") {
				label.text = "Are you sure to upgrade this skill ?\n(Reduce the cooldown)";
			} else if (PlayerPrefs.GetString ("CurrentLanguage") == "zh_TW") {
				label.text = "確定要升級該技能嗎？\n（減少技能冷卻時間）";
			} else if (PlayerPrefs.GetString ("CurrentLanguage") == "zh_CN") {
				label.text = "确定要升级该技能吗？\n（减少技能冷却时间）";
			}
		} else {
			if (PlayerPrefs.GetString ("CurrentLanguage") == "en_US") {
				label.text = "Are you sure to upgrade this skill ?\n(Reduce the soul of demand)";
			} else if (PlayerPrefs.GetString ("CurrentLanguage") == "zh_TW") {
				label.text = "確定要升級該技能嗎？\n（減少爆發的靈魂需求量）";
			} else if (PlayerPrefs.GetString ("CurrentLanguage") == "zh_CN") {
				label.text = "确定要升级该技能吗？\n（减少爆发的灵魂需求量）";
			}
		}
	}
	
	void OnClick () {
		// This 750 matches UIGuardian's setSkillLevelUpDiamonds, the amount it uses to decide
		// whether the upgrade button is enabled.
		if (PlayerPrefs.GetInt ("CurrentDiamond") >= 750) {
			PlayerPrefs.SetInt ("CurrentDiamond", PlayerPrefs.GetInt ("CurrentDiamond") - 750);
			// Example: select 4 with Skill_4 at 2 makes it 3. UIGuardian.PlayerSkill reads the
			// same key for its level label.
			PlayerPrefs.SetInt ("Skill_" + uiGuardian.select, PlayerPrefs.GetInt ("Skill_" + uiGuardian.select) + 1);
			PlayerPrefs.Save ();
			PlayerPrefs.SetInt ("CurrentPlayer", uiGuardian.select);
			GameControl.GiftTimeSave();
			GPSManager.Instance.SaveToCloud();
			// All five skill keys are checked on every purchase, so any skill already at 8 or more
			// sends its unlock request again.
			if (PlayerPrefs.GetInt ("Skill_2") >= 8) {
				GPSManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_SKILL_2");
			}
			if (PlayerPrefs.GetInt ("Skill_3") >= 8) {
				GPSManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_SKILL_3");
			}
			if (PlayerPrefs.GetInt ("Skill_4") >= 8) {
				GPSManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_SKILL_4");
			}
			if (PlayerPrefs.GetInt ("Skill_5") >= 8) {
				GPSManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_SKILL_5");
			}
			if (PlayerPrefs.GetInt ("Skill_6") >= 8) {
				GPSManager.Instance.UnlockAchievement("YOUR_ACHIEVEMENT_ID_SKILL_6");
			}
			// Destory uiGuardian and uiCheckPanel.
			Destroy (uiGuardian.gameObject);
			Destroy(uiCheckPanel);
		} else {
			Destroy (uiGuardian.gameObject);
			Destroy(uiCheckPanel);
		}
	}
}
