/*
 * Destroys this object once neither a gift nor a rewarded ad is available.
 */
using UnityEngine;

public class GetFreeButton : MonoBehaviour {
	
	private void Update () {
		if(GameControl.youHaveGift == false && GameControl.rewardedAdsUnlock == false){
			Destroy(gameObject);
		}
	}
}
