// Stand-in for the NGUI UI kit: widgets (a colour, a label's text, a sprite's name and fill).
using UnityEngine;

// Base of every drawn UI element; only its colour is kept.
public class UIWidget : MonoBehaviour {
	public Color color = Color.white;
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
	public string spriteName = "";
	// Part of the sprite shown (0..1), as a filled sprite.
	public float fillAmount = 1f;
}
