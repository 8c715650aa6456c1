/*
 * Every 0.1 s, shows the minutes left for the gift or the rewarded ad. The value is the frequency
 * from the main camera's GameControl minus the static minutes already passed.
 */
using UnityEngine;

public class RemainingTime : MonoBehaviour {
	private GameControl gameControl;
    private UILabel uiLabel;
	public bool isGift;
	public bool isRewardedAds;

    private void Start () {
		gameControl = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<GameControl>();
		uiLabel = GetComponent<UILabel>();
		InvokeRepeating("Display", 0.0f, 0.1f);
    }

	private void Display () {
		if(isGift){
			uiLabel.text = (gameControl.setGiftMinFrequency - GameControl.giftTimeMin) + " min";
		}
		
		// If both flags are set, the rewarded-ad text wins because it is written last.
		if(isRewardedAds){
			uiLabel.text = (gameControl.setAdsMinFrequency - GameControl.rewardedAdsTimeMin) + " min";
		}
	}
}
