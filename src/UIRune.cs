/*
 * Every 0.1 s, shows the level stored under runeName: a localized "Lock" at 0 or below, "Lv. N"
 * from 1 to 8 and "Lv. Max" from 9 on. The upgrade button is enabled only when the level is under
 * 9 and the saved diamonds reach setHowMuch.
 */
using UnityEngine;

public class UIRune : MonoBehaviour {
    public string			runeName;
	/// <summary>
	/// This value only decides whether the button is enabled. RuneLevelUp charges its own price for
	/// each rune.
	/// </summary>
	public int				setHowMuch = 1500;
	
	public UISprite			uiButton;
	public UILabel			uiLevel;
	public BoxCollider2D	uiButtonTri;

	// Use this for initialization
    private void Start()
    {
		InvokeRepeating ("Rune", 0, 0.1f);
	}
	
	private void Rune(){
		if (PlayerPrefs.GetInt (runeName) <= 0) {
			if (PlayerPrefs.GetString ("CurrentLanguage") == "en_US") {
				uiLevel.text = "Lock"; 
			} else if (PlayerPrefs.GetString ("CurrentLanguage") == "zh_TW") {
				uiLevel.text = "鎖定"; 
			} else if (PlayerPrefs.GetString ("CurrentLanguage") == "zh_CN") {
				uiLevel.text = "锁定"; 
			}
		} else if (PlayerPrefs.GetInt (runeName) > 0 && PlayerPrefs.GetInt (runeName) < 9) {
			uiLevel.text = "Lv. " + PlayerPrefs.GetInt (runeName); 
		} else {
			uiLevel.text = "Lv. Max";
		}
		if (PlayerPrefs.GetInt (runeName) < 9 && PlayerPrefs.GetInt ("CurrentDiamond") >= setHowMuch) {
			uiButtonTri.enabled = true;
			uiButton.color = new Color (1, 0.51f, 0, 1);
		} else {
			uiButtonTri.enabled = false;
			uiButton.color = new Color (0.55f, 0.27f, 0, 1);
		}
	}
}
