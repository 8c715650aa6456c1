/*
 * Confirmation panel for unlocking or upgrading the rune chosen in the rune description screen.
 * Start finds that screen's UIRuneDesControl, waits 0.2 s, then maps its select value (1 to 5) to
 * a diamond price, a PlayerPrefs level key and an achievement id. It then picks the prompt text
 * from that key's level and the stored language. A click spends the price, raises the level by
 * one, saves locally and to the cloud, and destroys the panel whether or not the purchase went
 * through. OnClick uses the fields that Start fills only after its wait.
 */
using UnityEngine;
using System.Collections;

public class RuneLevelUp : MonoBehaviour {

	private UIRuneDesControl	uiRuneDesControl;
	public GameObject			uiCheckPanel;
	public UILabel				label;

	private int		setHowMuch;
	private string	runeName;
	private string	achievementID;

	// Use this for initialization
	private IEnumerator Start () {
		// The lookup uses the full hierarchy path, so the rune screen must sit under "UI Root"
		// with its default "(Clone)" name, or Find returns null.
		uiRuneDesControl = GameObject.Find ("/UI Root/UI Rune(Clone)").GetComponent<UIRuneDesControl> ();

		yield return new WaitForSeconds (0.2f);

		// Example: select 3 gives price 650 and key "RuneElectric". Any value outside 1 to 5
		// leaves the price at 0 and the key null.
		if (uiRuneDesControl.select == 1) {
			setHowMuch = 500;
			runeName = "RuneMagnet";
			achievementID = "YOUR_ACHIEVEMENT_ID_RUNE_MAGNET";
		} else if (uiRuneDesControl.select == 2) {
			setHowMuch = 800;
			runeName = "RuneLaser";
			achievementID = "YOUR_ACHIEVEMENT_ID_RUNE_LASER";
		} else if (uiRuneDesControl.select == 3) {
			setHowMuch = 650;
			runeName = "RuneElectric";
			achievementID = "YOUR_ACHIEVEMENT_ID_RUNE_ELECTRIC";
		} else if (uiRuneDesControl.select == 4) {
			setHowMuch = 800;
			runeName = "RuneSword";
			achievementID = "YOUR_ACHIEVEMENT_ID_RUNE_SWORD";
		} else if (uiRuneDesControl.select == 5) {
			setHowMuch = 700;
			runeName = "RuneShield";
			achievementID = "YOUR_ACHIEVEMENT_ID_RUNE_SHIELD";
		}
		// Change label.
		if (PlayerPrefs.GetInt (runeName) == 0) {
			if (PlayerPrefs.GetString ("CurrentLanguage") == "en_US") {
				label.text = "Are you sure to unlock this rune ?";
			} else if (PlayerPrefs.GetString ("CurrentLanguage") == "zh_TW") {
				label.text = "確定要解鎖該符文嗎 ?";
			} else if (PlayerPrefs.GetString ("CurrentLanguage") == "zh_CN") {
				label.text = "确定要解锁该符文吗 ?";
			}
		} else {
			// Rune 1 gets its own upgrade wording, and runes 2 to 5 share one.
			if (uiRuneDesControl.select != 1) {
				if (PlayerPrefs.GetString ("CurrentLanguage") == "en_US") {
				label.text = "Are you sure to upgrade this rune ?\n(Increase the probability of occurrence)";
				} else if (PlayerPrefs.GetString ("CurrentLanguage") == "zh_TW") {
					label.text = "確定要升級該符文嗎 ?\n(增加該符文出現機率)";
				} else if (PlayerPrefs.GetString ("CurrentLanguage") == "zh_CN") {
					label.text = "确定要升级该符文吗 ?\n(增加该符文出现机率)";
				}
			} else {
				if (PlayerPrefs.GetString ("CurrentLanguage") == "en_US") {
					label.text = "Are you sure to upgrade this rune ?\n(Increase diamond attract range)";
				} else if (PlayerPrefs.GetString ("CurrentLanguage") == "zh_TW") {
					label.text = "確定要升級該符文嗎 ?\n(增加魂鑽吸取範圍)";
				} else if (PlayerPrefs.GetString ("CurrentLanguage") == "zh_CN") {
					label.text = "确定要升级该符文吗 ?\n(增加魂钻吸取范围)";
				}
			}
		}
	}

	private void OnClick(){
		// Example: with 900 diamonds and a price of 800, 100 are left and the level rises, say
		// from 2 to 3. With 700 nothing is spent and only the panel closes.
		if (PlayerPrefs.GetInt ("CurrentDiamond") >= setHowMuch) {
			PlayerPrefs.SetInt ("CurrentDiamond", PlayerPrefs.GetInt ("CurrentDiamond") - setHowMuch);
			PlayerPrefs.SetInt (runeName, PlayerPrefs.GetInt (runeName) + 1);
			PlayerPrefs.Save ();
			GameControl.GiftTimeSave();

            GPSManager.Instance.SaveToCloud();

			// The level is read after the increment, so the purchase that reaches 9 requests the
			// achievement, and so does every purchase after it.
			if (PlayerPrefs.GetInt (runeName) >= 9) {
				GPSManager.Instance.UnlockAchievement(achievementID);
			}
			// Destory check pannel.
			Destroy(uiCheckPanel);
		} else {
			Destroy(uiCheckPanel);
		}
	}
}
