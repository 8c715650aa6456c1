/*
 * Tints this object's NGUI sprite, its SpriteRenderer, or both with one of thirteen inspector
 * colors picked by the shared GameControl.colorStyle value. Start caches the enabled component
 * kinds. ChangeColor then polls the style four times a second, so a style change elsewhere shows
 * here within about a quarter second.
 */
using UnityEngine;

public class ChangeStyle : MonoBehaviour {
	
	/// <summary>
	/// These flags only decide which components Start looks up. A component whose flag is off keeps
	/// a null reference and is skipped on every tick.
	/// </summary>
	public bool isUISprite;
	public bool isSpriteRenderer;
	private UISprite uiSprite;
	private SpriteRenderer sprite;
	
	/// <summary>
	/// Each style_N holds the color for colorStyle N. Only values 1 to 13 have one.
	/// </summary>
	public Color style_1;
	public Color style_2;
	public Color style_3;
	public Color style_4;
	public Color style_5;
	public Color style_6;
	public Color style_7;
	public Color style_8;
	public Color style_9;
	public Color style_10;
	public Color style_11;
	public Color style_12;
	public Color style_13;
	
	void Start ()
	{
		if (isUISprite)
			uiSprite = GetComponent <UISprite> ();
		if (isSpriteRenderer)
			sprite = GetComponent <SpriteRenderer> ();
		
		// The method is invoked by its string name, so renaming ChangeColor stops the polling
		// without any compile error. A first delay of 0 applies the current style right away.
		InvokeRepeating ("ChangeColor", 0, 0.25f);
	}

	void ChangeColor ()
	{
		// Any colorStyle outside 1 to 13, including 0, matches no branch and leaves the current
		// colors unchanged.
		if (GameControl.colorStyle == 1)
		{
			if (uiSprite != null)
				uiSprite.color = style_1;
			if (sprite != null)
				sprite.color = style_1;
		}
		else if (GameControl.colorStyle == 2)
		{
			if (uiSprite != null)
				uiSprite.color = style_2;
			if (sprite != null)
				sprite.color = style_2;
		}
		else if (GameControl.colorStyle == 3)
		{
			if (uiSprite != null)
				uiSprite.color = style_3;
			if (sprite != null)
				sprite.color = style_3;
		}
		else if (GameControl.colorStyle == 4)
		{
			if (uiSprite != null)
				uiSprite.color = style_4;
			if (sprite != null)
				sprite.color = style_4;
		}
		else if (GameControl.colorStyle == 5)
		{
			if (uiSprite != null)
				uiSprite.color = style_5;
			if (sprite != null)
				sprite.color = style_5;
		}
		else if (GameControl.colorStyle == 6)
		{
			if (uiSprite != null)
				uiSprite.color = style_6;
			if (sprite != null)
				sprite.color = style_6;
		}
		else if (GameControl.colorStyle == 7)
		{
			if (uiSprite != null)
				uiSprite.color = style_7;
			if (sprite != null)
				sprite.color = style_7;
		}
		else if (GameControl.colorStyle == 8)
		{
			if (uiSprite != null)
				uiSprite.color = style_8;
			if (sprite != null)
				sprite.color = style_8;
		}
		else if (GameControl.colorStyle == 9)
		{
			if (uiSprite != null)
				uiSprite.color = style_9;
			if (sprite != null)
				sprite.color = style_9;
		}
		else if (GameControl.colorStyle == 10)
		{
			if (uiSprite != null)
				uiSprite.color = style_10;
			if (sprite != null)
				sprite.color = style_10;
		}
		else if (GameControl.colorStyle == 11)
		{
			if (uiSprite != null)
				uiSprite.color = style_11;
			if (sprite != null)
				sprite.color = style_11;
		}
		else if (GameControl.colorStyle == 12)
		{
			if (uiSprite != null)
				uiSprite.color = style_12;
			if (sprite != null)
				sprite.color = style_12;
		}
		else if (GameControl.colorStyle == 13)
		{
			if (uiSprite != null)
				uiSprite.color = style_13;
			if (sprite != null)
				sprite.color = style_13;
		}
	}
}
