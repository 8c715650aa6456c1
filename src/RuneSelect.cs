/*
 * Equip toggle for one of five runes, with all of its state kept in PlayerPrefs. Every 0.1 s,
 * Button colours the slot and enables its collider only when the level stored under runeName is at
 * least 1, so locked runes can't be clicked. A click flips the "<Rune>ON" flag of the rune picked
 * by runeNum and moves a shared "RunePoint" counter. When no equip slot is free, the click clears
 * every flag and leaves only the clicked rune on. runeName and runeNum are set separately, and
 * they must name the same rune, because the display reads one and the click reads the other.
 */
using UnityEngine;

public class RuneSelect : MonoBehaviour {

	public UISprite			uiSpriteICON;
	public int				runeNum;
	public string			runeName;

	private UISprite		uiSprite;
	private BoxCollider2D	buttonTri;

	// Use this for initialization
	private void Start () {
		uiSprite = GetComponent<UISprite> ();
		buttonTri = GetComponent<BoxCollider2D> ();

		// Polling keeps the slot in step with upgrades and toggles made by other scripts.
		InvokeRepeating ("Button", 0, 0.1f);
	}
		
	private void Button(){
		if (PlayerPrefs.GetInt (runeName) >= 1) {
			uiSpriteICON.spriteName = "select";
			// Blue marks an equipped rune and red marks an owned one that is off. Both read the
			// same "<runeName>ON" key that OnClick writes.
			if (PlayerPrefs.GetInt (runeName + "ON") == 1) {
				uiSprite.color = new Color (0.2f, 0.6f, 1, 1);
			} else {
				uiSprite.color = new Color (1, 0.36f, 0.45f, 1);
			}
			buttonTri.enabled = true;
		} else {
			uiSpriteICON.spriteName = "lock";
			uiSprite.color = new Color (0.55f, 0.27f, 0, 1);
			buttonTri.enabled = false;
		}
	}

	// ==========================
	// Touch Event
	// ==========================
	private void OnClick(){
		// RunePoint starts at 0, the GetInt default, and drops by one for each rune switched on.
		// Turning a rune on needs RunePoint above -2, so at most two runes go on through the first
		// branch: 0, then -1, then -2.
		if (runeNum == 1) {
			// Example: Magnet off with RunePoint at -1 turns it on and sets -2. A second click
			// turns it off and sets -1 again. If RunePoint is already -2, the last branch runs
			// instead.
			if (PlayerPrefs.GetInt ("RuneMagnetON") == 0 && PlayerPrefs.GetInt ("RunePoint") > -2) {
				PlayerPrefs.SetInt ("RuneMagnetON", 1);
				PlayerPrefs.SetInt ("RunePoint", PlayerPrefs.GetInt ("RunePoint") - 1);
			}else if (PlayerPrefs.GetInt ("RuneMagnetON") == 1){
				PlayerPrefs.SetInt ("RuneMagnetON", 0);
				PlayerPrefs.SetInt ("RunePoint", PlayerPrefs.GetInt ("RunePoint") + 1);
			}else{
				// Reached when the rune is off and RunePoint is -2 or lower, or when its flag
				// holds something other than 0 or 1. Every rune goes off, and then this rune
				// becomes the only one on, with RunePoint at -1.
				CancelAllRune();
				PlayerPrefs.SetInt ("RunePoint", -1);
				PlayerPrefs.SetInt ("RuneMagnetON", 1);
			}
		} else if(runeNum == 2){
			if (PlayerPrefs.GetInt ("RuneLaserON") == 0 && PlayerPrefs.GetInt ("RunePoint") > -2) {
				PlayerPrefs.SetInt ("RuneLaserON", 1);
				PlayerPrefs.SetInt ("RunePoint", PlayerPrefs.GetInt ("RunePoint") - 1);
			}else if (PlayerPrefs.GetInt ("RuneLaserON") == 1){
				PlayerPrefs.SetInt ("RuneLaserON", 0);
				PlayerPrefs.SetInt ("RunePoint", PlayerPrefs.GetInt ("RunePoint") + 1);
			}else{
				CancelAllRune();
				PlayerPrefs.SetInt ("RunePoint", -1);
				PlayerPrefs.SetInt ("RuneLaserON", 1);
			}
		} else if(runeNum == 3){
			if (PlayerPrefs.GetInt ("RuneElectricON") == 0 && PlayerPrefs.GetInt ("RunePoint") > -2) {
				PlayerPrefs.SetInt ("RuneElectricON", 1);
				PlayerPrefs.SetInt ("RunePoint", PlayerPrefs.GetInt ("RunePoint") - 1);
			}else if (PlayerPrefs.GetInt ("RuneElectricON") == 1){
				PlayerPrefs.SetInt ("RuneElectricON", 0);
				PlayerPrefs.SetInt ("RunePoint", PlayerPrefs.GetInt ("RunePoint") + 1);
			}else{
				CancelAllRune();
				PlayerPrefs.SetInt ("RunePoint", -1);
				PlayerPrefs.SetInt ("RuneElectricON", 1);
			}
		} else if(runeNum == 4){
			if (PlayerPrefs.GetInt ("RuneSwordON") == 0 && PlayerPrefs.GetInt ("RunePoint") > -2) {
				PlayerPrefs.SetInt ("RuneSwordON", 1);
				PlayerPrefs.SetInt ("RunePoint", PlayerPrefs.GetInt ("RunePoint") - 1);
			}else if (PlayerPrefs.GetInt ("RuneSwordON") == 1){
				PlayerPrefs.SetInt ("RuneSwordON", 0);
				PlayerPrefs.SetInt ("RunePoint", PlayerPrefs.GetInt ("RunePoint") + 1);
			}else{
				CancelAllRune();
				PlayerPrefs.SetInt ("RunePoint", -1);
				PlayerPrefs.SetInt ("RuneSwordON", 1);
			}
		} else if(runeNum == 5){
			if (PlayerPrefs.GetInt ("RuneShieldON") == 0 && PlayerPrefs.GetInt ("RunePoint") > -2) {
				PlayerPrefs.SetInt ("RuneShieldON", 1);
				PlayerPrefs.SetInt ("RunePoint", PlayerPrefs.GetInt ("RunePoint") - 1);
			}else if (PlayerPrefs.GetInt ("RuneShieldON") == 1){
				PlayerPrefs.SetInt ("RuneShieldON", 0);
				PlayerPrefs.SetInt ("RunePoint", PlayerPrefs.GetInt ("RunePoint") + 1);
			}else{
				CancelAllRune();
				PlayerPrefs.SetInt ("RunePoint", -1);
				PlayerPrefs.SetInt ("RuneShieldON", 1);
			}
		}
	}

	/// <summary>
	/// Clears the ON flag of all five runes but leaves RunePoint as it is. Each caller sets
	/// RunePoint right after.
	/// </summary>
	void CancelAllRune(){
		PlayerPrefs.SetInt ("RuneMagnetON", 0);
		PlayerPrefs.SetInt ("RuneLaserON", 0);
		PlayerPrefs.SetInt ("RuneElectricON", 0);
		PlayerPrefs.SetInt ("RuneSwordON", 0);
		PlayerPrefs.SetInt ("RuneShieldON", 0);
	}
}
