/*
 * Every frame, sets the label to the text for the saved CurrentLanguage preference and turns each
 * '@' into a line break.
 */
using UnityEngine;

public class AutoLanguageLabel : MonoBehaviour {
	private UILabel label;
	public string en_US;
	public string zh_TW;
	public string zh_CN;

	private void Start () {
		label = GetComponent<UILabel>();
	}

	private void Update () {
		// Any other saved value, including an unset preference, leaves the label text as it is.
		if(PlayerPrefs.GetString("CurrentLanguage") == "en_US"){
			label.text = en_US.Replace("@", "\n");
		}else if(PlayerPrefs.GetString("CurrentLanguage") == "zh_TW"){
			label.text = zh_TW.Replace("@", "\n");
		}else if(PlayerPrefs.GetString("CurrentLanguage") == "zh_CN"){
			label.text = zh_CN.Replace("@", "\n");
		}
	}
}
