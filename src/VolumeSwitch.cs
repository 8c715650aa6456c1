/*
 * Mute toggle for sound effects when bgmFseT is set, and for music otherwise. Start shows the
 * current MusicControl flag, and each click flips it, saves it as 1 or 0 under SeMute or BgmMute,
 * and updates the visuals.
 */
using UnityEngine;

public class VolumeSwitch : MonoBehaviour {
	public bool bgmFseT;
	public GameObject turnOFF;
	private UISprite bg;
	
	private void Start () {
		bg = GetComponent<UISprite>();
		
		if(bgmFseT){
			if(MusicControl.seOFF == true){
				// Muted look: the off marker is shown over a dark background; unmuted hides the
				// marker and uses a bright background.
				turnOFF.SetActive(true);
				bg.color = new Color(0.39f, 0.12f, 0.16f, 1f);
			}else{
				turnOFF.SetActive(false);
				bg.color = new Color(1f, 0.36f, 0.45f, 1f);
			}
		}else{
			if(MusicControl.bgmOFF == true){
				turnOFF.SetActive(true);
				bg.color = new Color(0.39f, 0.12f, 0.16f, 1f);
			}else{
				turnOFF.SetActive(false);
				bg.color = new Color(1f, 0.36f, 0.45f, 1f);
			}
		}
	}

	private void OnClick () {
		if(bgmFseT){
			if(MusicControl.seOFF == false){
				MusicControl.seOFF = true;
				PlayerPrefs.SetInt("SeMute", 1);
				turnOFF.SetActive(true);
				bg.color = new Color(0.39f, 0.12f, 0.16f, 1f);
			}else{
				MusicControl.seOFF = false;
				PlayerPrefs.SetInt("SeMute", 0);
				turnOFF.SetActive(false);
				bg.color = new Color(1f, 0.36f, 0.45f, 1f);
			}
		}else{
			if(MusicControl.bgmOFF == false){
				MusicControl.bgmOFF = true;
				PlayerPrefs.SetInt("BgmMute", 1);
				turnOFF.SetActive(true);
				bg.color = new Color(0.39f, 0.12f, 0.16f, 1f);
			}else{
				MusicControl.bgmOFF = false;
				PlayerPrefs.SetInt("BgmMute", 0);
				turnOFF.SetActive(false);
				bg.color = new Color(1f, 0.36f, 0.45f, 1f);
			}
		}
    }
}
