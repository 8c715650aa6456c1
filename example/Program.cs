// The start: does the engine's part (scenes, prefabs, input, frames) and plays one round.
// Usage: dotnet run --project example [game seconds, default 130: enough to reach the first boss]
using System;
using UnityEngine;
using GooglePlayGames;

public static class Program
{
	public static int Main(string[] args)
	{
		float limit = args.Length > 0 ? float.Parse(args[0]) : 130;
		Host.prefsPath = "PlayerPrefs.prefs";
		PlayGamesPlatform.savedGamesPath = "SavedGames.saves";
		Host.screenWidth = 720;
		Host.screenHeight = 1280;
		Host.systemLanguage = SystemLanguage.English;
		Host.version = typeof(Program).Assembly.GetName().Version.ToString(3);
		Scenes.Install();
		Host.LoadScene("Loading");

		// Loading, then Story on the first start, then the Game menu.
		for (int i = 0; i < 60 * 30 && GameObject.Find("/UI Root/Start") == null; i++) Host.Frame();
		Host.Run(0.5f);
		if (!UICamera.Click(GameObject.Find("/UI Root/Start"))) { Console.WriteLine("no start button"); return 1; }

		bool[] seen = new bool[5];
		float played = 0;
		Host.Run(0.1f);
		while (GameControl.enemyTimer >= 0 && played < limit)
		{
			Host.Run(0.3f);
			played += 0.3f * Time.timeScale;
			Bosses(seen);
			Attack();
		}
		// Past the limit the player stops tapping, and the enemies soon break the crystal.
		for (int i = 0; i < 600 && GameControl.enemyTimer >= 0; i++) Host.Run(0.1f);
		Console.WriteLine("[round] over after " + played.ToString("F1") + " s of play: score " + GameControl.score + ", diamonds " + GameControl.getDiamond);
		Host.Run(3);

		UICamera.Click(GameObject.Find("/UI Root/UI GameOver(Clone)/Menu"));
		Host.Run(1);
		int player = PlayerPrefs.GetInt("CurrentPlayer");
		Console.WriteLine("[saved] CurrentDiamond " + PlayerPrefs.GetInt("CurrentDiamond") + ", HighestScore " + PlayerPrefs.GetInt("HighestScore")
			+ ", trophy of player " + player + ": " + PlayerPrefs.GetInt("PlayerTrophy_" + player) + ", back in scene " + Scenes.current);
		return 0;
	}

	static void Bosses(bool[] seen)
	{
		for (int i = 1; i <= 4; i++)
			if (!seen[i] && GameObject.Find("Boss0" + i + "(Clone)") != null)
			{
				seen[i] = true;
				Console.WriteLine("[boss] boss " + i + " appears at tick " + GameControl.enemyTimer);
			}
	}

	// Puts the touch on the enemy nearest the crystal and presses the attack button.
	static void Attack()
	{
		Vector3 crystal = GameObject.FindGameObjectWithTag("Crystal").transform.position;
		Transform target = null;
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			if (t.tag == "Enemy" && (target == null || (t.position - crystal).sqrMagnitude < (target.position - crystal).sqrMagnitude))
				target = t;
		if (target == null) return;
		Host.SetMouse(Camera.main.WorldToScreenPoint(target.position));
		GameObject button = GameObject.Find("/UI Root/UI Game(Clone)/Attack");
		if (button != null) UICamera.Press(button, true);
		// The character's skill too, whenever its cooldown lets it take the click.
		foreach (PlayerSkill skill in UnityEngine.Object.FindObjectsOfType<PlayerSkill>()) UICamera.Click(skill.gameObject);
	}
}
