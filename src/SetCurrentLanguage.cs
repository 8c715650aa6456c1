/*
 * On click, saves languageName under the CurrentLanguage key that Loading initializes.
 */
using UnityEngine;

public class SetCurrentLanguage : MonoBehaviour {
	
	public string languageName;
	
	void OnClick ()
	{
		PlayerPrefs.SetString ("CurrentLanguage", languageName);
	}
}
