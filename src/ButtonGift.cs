/*
 * Each frame, the gift button's icon, colour and collider follow GameControl.youHaveGift. A click
 * clears the gift, resets and saves the gift timer, and credits setGift diamonds 1.45 s later. If
 * ChangePanel is on tab 0 when the credit lands, the guardian panel clone is destroyed so that
 * ChangePanel spawns a fresh one.
 */
using UnityEngine;
using System.Collections;

public class ButtonGift : MonoBehaviour {
	public ChangePanel changePanel;
	public GameObject icon;
	public GameObject remainingTime;
	private UISprite uiSprite;
	private BoxCollider2D buttonTrigger;
	private GameObject uiGuardian;
	
	public int setGift = 120;

	private void Start () {
		uiSprite = GetComponent<UISprite>();
		buttonTrigger = GetComponent<BoxCollider2D>();
	}

	private void Update () {
		if(GameControl.youHaveGift == true){
			icon.SetActive(true);
			remainingTime.SetActive(false);
			uiSprite.color = new Color(1f, 0.51f, 0f, 1f);
			buttonTrigger.enabled = true;
		}else{
			icon.SetActive(false);
			remainingTime.SetActive(true);
			uiSprite.color = new Color(0.55f, 0.27f, 0f, 1f);
			buttonTrigger.enabled = false;
		}
	}

	private void OnClick () {
		StartCoroutine(GetDiamonds());
		
		// Cleared at once so the next Update disables the collider and a second click cannot queue
		// another reward.
		GameControl.youHaveGift = false;
		GameControl.giftTimeMin = 0;
		GameControl.GiftTimeSave();
		MusicControl.seCall = 5;
    }

	private IEnumerator GetDiamonds () {
		yield return new WaitForSeconds(1.45f);
		
		PlayerPrefs.SetInt("CurrentDiamond", PlayerPrefs.GetInt("CurrentDiamond") + setGift);
		
		if(changePanel.buttonDown == 0){
			uiGuardian = GameObject.Find("UI Guardian(Clone)");
			
			if(uiGuardian != null){
				Destroy(uiGuardian);
			}
		}
	}
}
