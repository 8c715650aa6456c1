using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the Game scene from the "Main Camera": starts a round, ends and saves it, goes back to the
/// menu, counts the free gift and rewarded-ads minutes and drops rune pickups.
/// </summary>
public class GameControl : MonoBehaviour {

	// A negative enemyTimer means no round; 0 is EnemyLair's start signal.
	public static int enemyTimer = -1;
	public static int crystalHP = 1;
	public static int score;
	public static int getDiamond;
	public static bool noDiamond;
	public static bool allMinionIsDead;
	public static int getTrophy; // last boss beaten, 1-4
	public static bool playerAttack;
	public static int tapCount;
	public static int colorStyle; // ChangeStyle's theme, 1-13

	// Gift and rewarded-ads counters, in minutes of real time.
	public static bool youHaveGift;
	public static int giftTimeMin;
	public static bool rewardedAdsUnlock;
	public static int rewardedAdsTimeMin;

	public int setGiftMinFrequency = 30;
	public int setAdsMinFrequency = 10;

	// Set by DoStartGame and DoBackToMain, cleared here once handled.
	public bool doStartGame;
	public bool doBackToMain;

	private static string[] runeNames = { "RuneLaser", "RuneElectric", "RuneSword", "RuneShield" };

	private bool roundRunning;
	private bool resultsPending;
	private int currentPlayer;
	private UILabel scoreLabel;
	// Static, so the seconds towards the next minute outlive the menu's scene reload.
	private static float minuteTimer;

	/// <summary>
	/// Runs before any Start of the scene, so nothing sees a round left over from the last scene.
	/// </summary>
	void Awake () {
		enemyTimer = -1;
		ClearRound ();
		playerAttack = false;
		colorStyle = 0;

		// A fresh install plays the first character.
		if (PlayerPrefs.GetInt ("CurrentPlayer") == 0)
			PlayerPrefs.SetInt ("CurrentPlayer", 1);

		MusicControl.seOFF = PlayerPrefs.GetInt ("SeMute") == 1;
		MusicControl.bgmOFF = PlayerPrefs.GetInt ("BgmMute") == 1;
		MusicControl.bgmCall = 0;

		giftTimeMin = PlayerPrefs.GetInt ("GiftTimeMin");
		youHaveGift = PlayerPrefs.GetInt ("YouHaveGift") == 1;
		rewardedAdsTimeMin = PlayerPrefs.GetInt ("RewardedAdsTimeMin");
		rewardedAdsUnlock = PlayerPrefs.GetInt ("RewardedAdsUnlock") == 1;
	}

	void Update () {
		if (doStartGame)
			StartRound ();

		if (roundRunning) {
			// UI Game is parented to UI Root in its own Start, so the path resolves a frame later.
			if (scoreLabel == null) {
				GameObject scoreObject = GameObject.Find ("/UI Root/UI Game(Clone)/Score");
				if (scoreObject != null)
					scoreLabel = scoreObject.GetComponent<UILabel> ();
			}
			if (scoreLabel != null)
				scoreLabel.text = "" + score;

			if (crystalHP <= 0)
				EndRound ();
		}

		if (doBackToMain) {
			doBackToMain = false;
			// A quick exit from the results screen still keeps this round's results.
			if (resultsPending)
				SaveResults ();
			Application.LoadLevelAsync ("Game");
		}

		// Real time, so the gift keeps counting while the game is paused or slowed.
		minuteTimer += Time.unscaledDeltaTime;
		if (minuteTimer >= 60) {
			minuteTimer -= 60;
			OneMinute ();
		}
	}

	void StartRound () {
		doStartGame = false;
		// A Restart tapped before the 1 s save keeps the ended round's results, as the Menu path does.
		if (resultsPending)
			SaveResults ();
		ClearRound ();
		colorStyle = Random.Range (1, 14);
		currentPlayer = PlayerPrefs.GetInt ("CurrentPlayer");

		// The game UI first, so Player03 finds its skill bar under UI Root in its Start.
		Spawn ("Others/UI Game");
		Spawn ("Player/Player0" + currentPlayer);

		MusicControl.bgmCall = 1;
		MusicControl.seCall = 10;
		scoreLabel = null;
		roundRunning = true;
		enemyTimer = 0;
	}

	// A round's counters back to their start; one hit on the crystal ends the round.
	static void ClearRound () {
		crystalHP = 1;
		score = 0;
		getDiamond = 0;
		getTrophy = 0;
		tapCount = 0;
		PlayerCombo.combo = 0;
		noDiamond = false;
		allMinionIsDead = false;
	}

	/// <summary>
	/// Runs once a round. Enemies, pickups and the player remove themselves on the negative timer.
	/// </summary>
	void EndRound () {
		roundRunning = false;
		enemyTimer = -1;
		MusicControl.bgmCall = 2;
		Spawn ("Others/UI GameOver");
		resultsPending = true;
		StartCoroutine (SaveShortlyAfter ());
	}

	IEnumerator SaveShortlyAfter () {
		// DiamondTotal reads the stored diamonds first; HighestScore reads again after 2 s.
		yield return new WaitForSeconds (1f);
		if (resultsPending)
			SaveResults ();
	}

	void SaveResults () {
		resultsPending = false;
		PlayerPrefs.SetInt ("CurrentDiamond", PlayerPrefs.GetInt ("CurrentDiamond") + getDiamond);
		if (score > PlayerPrefs.GetInt ("HighestScore"))
			PlayerPrefs.SetInt ("HighestScore", score);
		if (score > PlayerPrefs.GetInt ("Score_" + currentPlayer))
			PlayerPrefs.SetInt ("Score_" + currentPlayer, score);
		if (getTrophy > PlayerPrefs.GetInt ("PlayerTrophy_" + currentPlayer))
			PlayerPrefs.SetInt ("PlayerTrophy_" + currentPlayer, getTrophy);
		PlayerPrefs.Save ();

		GPSManager.Instance.PostToLeaderboard ("YOUR_LEADERBOARD_ID", score);
		GPSManager.Instance.SaveToCloud ();
	}

	/// <summary>
	/// Each counter rises until it reaches its frequency, which unlocks the gift or the ads reward.
	/// </summary>
	void OneMinute () {
		if (giftTimeMin < setGiftMinFrequency)
			giftTimeMin++;
		if (giftTimeMin >= setGiftMinFrequency)
			youHaveGift = true;

		if (rewardedAdsTimeMin < setAdsMinFrequency)
			rewardedAdsTimeMin++;
		if (rewardedAdsTimeMin >= setAdsMinFrequency)
			rewardedAdsUnlock = true;

		GiftTimeSave ();
	}

	public static void GiftTimeSave () {
		PlayerPrefs.SetInt ("GiftTimeMin", giftTimeMin);
		PlayerPrefs.SetInt ("YouHaveGift", youHaveGift ? 1 : 0);
		PlayerPrefs.SetInt ("RewardedAdsTimeMin", rewardedAdsTimeMin);
		PlayerPrefs.SetInt ("RewardedAdsUnlock", rewardedAdsUnlock ? 1 : 0);
		PlayerPrefs.Save ();
	}

	/// <summary>
	/// Called on each kill: an unlocked rune that is switched on drops its pickup with a chance of
	/// its level in percent. At most one pickup a call.
	/// </summary>
	public static void CallRune (Vector3 position) {
		foreach (string runeName in runeNames) {
			int level = PlayerPrefs.GetInt (runeName);
			if (level >= 1 && PlayerPrefs.GetInt (runeName + "ON") == 1 && Random.Range (0, 100) < level) {
				Instantiate (Resources.Load<GameObject> ("Item/" + runeName), position, Quaternion.identity);
				return;
			}
		}
	}

	void Spawn (string path) {
		Instantiate (Resources.Load<GameObject> (path));
	}
}
