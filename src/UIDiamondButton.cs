/*
 * Diamond-store button that works either as a tab or as a buy button, set by isBuyButton. A tab
 * button writes its num into UIDiamond.labelChange and polls select to highlight itself. A buy
 * button starts the in-app purchase for its num, saves, and destroys the store 0.3 s later. Buy
 * buttons with num up to 3 switch to an owned look at start if their purchase is already recorded.
 */
using UnityEngine;
using System.Collections;

public class UIDiamondButton : MonoBehaviour {

	public UIDiamond		uiDiamond;
	public int				num;
	public bool				isBuyButton;
	
	private BoxCollider2D	buttonTri;
	private UISprite		uiSprite;
	public GameObject		buyButton;
	public GameObject		selectButton;

	private void Start(){
		if (!isBuyButton) {
            // GetComponentInParent checks this object first and then its ancestors, so the tinted
            // sprite may belong to an enclosing background.
            uiSprite = gameObject.GetComponentInParent<UISprite>();
			InvokeRepeating ("Display", 0, 0.1f);
		}
		
		if (isBuyButton) {
            uiSprite = gameObject.GetComponentInParent<UISprite>();
			buttonTri = GetComponent<BoxCollider2D> ();

		
			if (num <= 3) {
				// IAPItem_<num> equal to 1 means the item is owned. The buy button is swapped for
				// the select button, the collider is turned off and this script is removed, so
				// later clicks do nothing.
				if (PlayerPrefs.GetInt ("IAPItem_" + num) == 1) {
					buyButton.SetActive (false);
					selectButton.SetActive (true);
					uiSprite.color = new Color (0.2f, 0.6f, 1, 1);
					buttonTri.enabled = false;
					Destroy (GetComponent ("UIDiamondButton"));
				}
				// Item 2 also counts as owned when all five of GetPlayer_2 to GetPlayer_6 are 1.
				// UIGuardian likewise treats IAPItem_2 as owning every guardian.
				if (num == 2 && PlayerPrefs.GetInt ("GetPlayer_2") == 1 && PlayerPrefs.GetInt ("GetPlayer_3") == 1 && PlayerPrefs.GetInt ("GetPlayer_4") == 1 && PlayerPrefs.GetInt ("GetPlayer_5") == 1 && PlayerPrefs.GetInt ("GetPlayer_6") == 1) {
					buyButton.SetActive (false);
					selectButton.SetActive (true);
					uiSprite.color = new Color (0.2f, 0.6f, 1, 1);
					buttonTri.enabled = false;
					Destroy (GetComponent ("UIDiamondButton"));
				}
			}
		}
	}

	private void OnClick(){
		if (isBuyButton) {
			if (num == 1) {	
				IAPManager.purchase("no_ads");
			} else if (num == 2) {
				IAPManager.purchase("souls_pack");
			} else if (num == 3) {
				IAPManager.purchase("double_diamond");
			} else if (num == 4) {
				IAPManager.purchase("diamond_pack_1");
			} else if (num == 5) {
				IAPManager.purchase("diamond_pack_2");
			} else if (num == 6) {
				IAPManager.purchase("diamond_pack_3");
			}
			
			GameControl.GiftTimeSave();
			GPSManager.Instance.SaveToCloud();
			
			// Refresh
			StartCoroutine (Refresh ());
		} else {
			uiDiamond.labelChange = num;
		}
	}

	private void Display () {
		// Yellow marks the tab whose num equals the store's current select, and white marks the
		// rest.
		if (num == uiDiamond.select) {
            uiSprite.color = new Color (1, 1, 0.44f, 1);
		} else {
            uiSprite.color = new Color (1, 1, 1, 1);
		}
	}
	
	private IEnumerator Refresh () {
		yield return new WaitForSeconds (0.3f);
		Destroy (uiDiamond.gameObject);
	}
}
