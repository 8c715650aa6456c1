/*
 * Boot scene logic. It picks a default language the first time the game runs and authenticates
 * with the GPS manager. It then preloads the Story or Game scene and holds that scene back until
 * five seconds have passed.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
	
	private AsyncOperation async; // When you are loading the level, which is the target level.
	
	void Awake ()
	{
		// An empty string means the key was never saved. A later choice made through
		// SetCurrentLanguage is kept.
		if (PlayerPrefs.GetString ("CurrentLanguage") == string.Empty)
		{
			if (Application.systemLanguage == SystemLanguage.ChineseTraditional)
				PlayerPrefs.SetString ("CurrentLanguage", "zh_TW");
			else if (Application.systemLanguage == SystemLanguage.ChineseSimplified)
				PlayerPrefs.SetString ("CurrentLanguage", "zh_CN");
			else
				PlayerPrefs.SetString ("CurrentLanguage", "en_US");
		}
	}
	
	IEnumerator Start () 
	{
		GPSManager.Instance.Authenticate ();
		
		// A missing StoryViewed key also reads as 0, so a first run goes to Story.
		if (PlayerPrefs.GetInt ("StoryViewed") == 0)
			async = Application.LoadLevelAsync ("Story");
		else
			async = Application.LoadLevelAsync ("Game");
		
		// Loading continues in the background, but the scene cannot switch in until this is set
		// back to true after the wait.
		async.allowSceneActivation = false;
		
		yield return new WaitForSeconds (5);
		
		async.allowSceneActivation = true;
		
		yield return async;
	}
}
