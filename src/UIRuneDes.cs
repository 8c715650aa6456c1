/*
 * Rune-screen tab. A click writes num into UIRuneDesControl.labelChange. Unless notTitleButton is
 * set, the parent sprite is polled every 0.1 s and shows yellow while num equals select.
 */
using UnityEngine;

public class UIRuneDes : MonoBehaviour {
	public bool				notTitleButton;
	public UIRuneDesControl	uiRune;
	public int				num;

	private UISprite		uiSprite;

	// Use this for initialization
	private void Start () {
		if (!notTitleButton) {
			uiSprite = gameObject.GetComponentInParent<UISprite> ();
			InvokeRepeating ("Display", 0, 0.1f);
		}
	}

	void Display () {
		if (num == uiRune.select) {
			uiSprite.color = new Color (1, 1, 0.44f, 1);
		} else {
			uiSprite.color = new Color (1, 1, 1, 1);
		}
	}

	private void OnClick(){
		uiRune.labelChange = num;
	}
}
