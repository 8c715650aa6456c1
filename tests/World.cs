// The one shared helper: a fresh engine per test, with the example's scenes and prefabs, and short ways to touch.
using System.Reflection;
using UnityEngine;
using GooglePlayGames;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class World
{
	protected World()
	{
		Host.Reset();
		Host.prefsPath = null;
		PlayGamesPlatform.savedGamesPath = null;
		Host.systemLanguage = SystemLanguage.English;
		// Statics the game keeps for the whole process, as a fresh start has them.
		foreach (string f in new[] { "_isInited", "ListnersAdded" })
			typeof(IAPManager).GetField(f, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		GPSManager.cloudLoading = false;
		MusicControl.seCall = MusicControl.bgmCall = 0;
		MusicControl.seOFF = MusicControl.bgmOFF = false;
		FeedbackControl.shakeCamera = 0;
		FeedbackControl.scoreFeedback = false;
		AndroidBackButton.backButtonLock = false;
		GameControl.enemyTimer = -1;
		typeof(GameControl).GetField("minuteTimer", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0f);
		Random.InitState(7);
		Scenes.Install();
	}

	protected static void Run(float seconds) { Host.Run(seconds); }
	protected static GameObject Find(string path) { return GameObject.Find(path); }
	protected static void Click(GameObject go) { Assert.True(UICamera.Click(go), go.name + " took no click"); }
	protected static void Click(string path) { Click(Find(path)); }
	protected static int Pref(string key) { return PlayerPrefs.GetInt(key); }
	protected static void Pref(string key, int value) { PlayerPrefs.SetInt(key, value); }

	protected static GameObject Spawn(string path, float x, float y)
	{
		return Object.Instantiate(Resources.Load<GameObject>(path), new Vector3(x, y, 0), Quaternion.identity);
	}

	// The Game scene's menu, a few frames in.
	protected static void Menu()
	{
		Host.LoadScene("Game");
		Run(0.1f);
	}

	// A round started from the menu's button, past the player's entrance; returns the player.
	protected static PlayerControl Round()
	{
		Menu();
		Click("/UI Root/Start");
		Run(1.1f);
		return Object.FindObjectOfType<PlayerControl>();
	}

	protected static void SignIn()
	{
		GPSManager.Instance.Authenticate();
		Assert.True(GPSManager.Instance.Authenticated);
	}

	// A UI object in the scene with the given script (and a sprite and collider when it is a button).
	protected static T Ui<T>(string name = "Widget", bool button = true) where T : Component
	{
		return button ? Scenes.Button<T>(name, null) : Scenes.Label<T>(name, null);
	}

	protected static int Count(string name)
	{
		int n = 0;
		foreach (Transform t in Object.FindObjectsOfType<Transform>()) if (t.name == name) n++;
		return n;
	}
}
