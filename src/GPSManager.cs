/*
 * Wraps Google Play Games sign-in, leaderboards, achievements, events and one saved-game slot
 * behind a static Instance set in Awake. Most calls act only when signed in, and the UI calls
 * start sign-in instead. Saving and loading share one open callback: mSaving, set just before the
 * slot is opened, decides whether SavedGameOpened writes a delimited string built from PlayerPrefs
 * or reads the slot back and parses it into PlayerPrefs. The static cloudLoading flag tells the
 * loading screen that a cloud read has begun.
 */
using UnityEngine;
using System.Text;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using GooglePlayGames.BasicApi.SavedGame;

public class GPSManager : MonoBehaviour
{
	/// <summary>
	/// Set true when a cloud read starts and not cleared anywhere in this class; CloudLoading polls
	/// it.
	/// </summary>
	public static bool cloudLoading;

	public static GPSManager Instance = null;

	/// <summary>
	/// Slot name; a load replaces it with the filename the service returned, and later saves reuse
	/// it.
	/// </summary>
	string mAutoSaveName = "Autosaved";
	/// <summary>
	/// Blocks a second sign-in while the first callback is still pending.
	/// </summary>
	bool mAuthenticating = false;
	/// <summary>
	/// Picks the branch in SavedGameOpened; SaveToCloud sets it and LoadFromCloud clears it, so two
	/// overlapping opens both follow whichever value was set last.
	/// </summary>
	bool mSaving;

	void Awake () {
			// Each GPSManager overwrites Instance in Awake, so with several in a scene the last
			// one wins.
			Instance = GetComponent<GPSManager>();
	}

	public void Authenticate()
	{
		if (Authenticated || mAuthenticating)
		{
			Debug.LogWarning("Ignoring repeated call to Authenticate().");
			return;
		}

		// Enable S.A.V.E. Games
		PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
			.EnableSavedGames()
				.Build();
		
		// Activating makes Social.Active the Play Games platform, which later Social calls and the
		// casts below depend on.
		PlayGamesPlatform.InitializeInstance(config);
		PlayGamesPlatform.Activate();

		// Authenticate
		mAuthenticating = true;
		Social.localUser.Authenticate((bool success) => 
		                              {
			// Cleared on both outcomes, so a failed sign-in can be retried.
			mAuthenticating = false;
			if (success) Debug.Log("Login successful!");
			else Debug.LogWarning("Failed to sign in with Google Play Games.");
		});
	}

	public bool Authenticated
	{
		get { return Social.Active.localUser.authenticated; }
	}

	public void SignOut()
	{
		PlayGamesPlatform.Instance.SignOut();
	}

	public void ShowAllLeaderboardUI()
	{
		if (Authenticated)
		{
			Social.ShowLeaderboardUI();
			return;
		}
		// When signed out, this only starts sign-in; the screen opens on a later call once signed
		// in.
		Authenticate();
	}

	public void ShowLeaderboardUI(string id)
	{
		if (Authenticated)
		{
			PlayGamesPlatform.Instance.ShowLeaderboardUI(id);
			return;
		}
		Authenticate();
	}

	public void PostToLeaderboard(string id, int score)
	{
		if(Authenticated)
		{
			// The result is ignored, and when signed out nothing is reported or queued.
			Social.ReportScore(score, id, (bool success) => {
			});
		}
	}

	public void ShowAchievementsUI()
	{
		if (Authenticated)
		{
			Social.ShowAchievementsUI();
			return;
		}
		Authenticate();
	}

	public void UnlockAchievement(string achId)
	{
		if(Authenticated)
		{
			// Reporting 100 percent unlocks a standard achievement outright.
			Social.ReportProgress(achId, 100.0f, (bool success) =>  {
				});
		}
	}

	public void UnlockIncrementAchievement(string achId, int value)
	{
		if(Authenticated)
		{
			PlayGamesPlatform.Instance.IncrementAchievement( achId , value, (bool success) => {
				});
		}
	}

	public void PostToEvent(string achId, uint value)
	{
		if(Authenticated)
		{
			PlayGamesPlatform.Instance.Events.IncrementEvent( achId , value );
		}
	}

	public void SaveToCloud()
	{
		if (Authenticated)
		{
			Debug.Log("Saving data to the cloud...");
			mSaving = true;
			
			((GooglePlayGames.PlayGamesPlatform) Social.Active).SavedGame.OpenWithAutomaticConflictResolution(
				mAutoSaveName,
				DataSource.ReadCacheOrNetwork,
				ConflictResolutionStrategy.UseLongestPlaytime, SavedGameOpened);
		}
		// Runs whether or not the user is signed in or the write succeeds, so CloudLoading will
		// skip its cloud attempt next time.
		NoCloudLoad ();
	}

	public void LoadFromCloud()
	{
		if (Authenticated)
		{
			// Set before the asynchronous open, so CloudLoading's polling loop sees it as soon as
			// this call returns, even though the read finishes later.
			cloudLoading = true;
			Debug.Log("Loading game progress from the cloud.");
			mSaving = false;
			
			((GooglePlayGames.PlayGamesPlatform) Social.Active).SavedGame.OpenWithAutomaticConflictResolution(
				mAutoSaveName,
				DataSource.ReadCacheOrNetwork,
				ConflictResolutionStrategy.UseLongestPlaytime, SavedGameOpened);
		}
	}
	
	
	/// <summary>
	/// Callback shared by SaveToCloud and LoadFromCloud; on failure it only logs.
	/// </summary>
	public void SavedGameOpened(SavedGameRequestStatus status, ISavedGameMetadata game)
	{
		if (status == SavedGameRequestStatus.Success)
		{
			if (mSaving)
			{
				Debug.Log ("Saving to " + game);

				// Groups are split by ';' and values by ','. Group 0 holds diamonds and high
				// score, group 1 Score_1 and PlayerTrophy_1, groups 2 to 6 hold GetPlayer, Score,
				// PlayerTrophy and Skill for suffixes 2 to 6, and group 7 holds the five rune
				// levels. ProcessCloudData reads by position, so any change here must be matched
				// there.
				string plainText =
					PlayerPrefs.GetInt("CurrentDiamond") + "," + 

					PlayerPrefs.GetInt("HighestScore") + ";" + 

					PlayerPrefs.GetInt("Score_1") + "," + 
					PlayerPrefs.GetInt("PlayerTrophy_1") + ";" + 

					PlayerPrefs.GetInt("GetPlayer_2") + "," + 
					PlayerPrefs.GetInt("Score_2") + "," + 
					PlayerPrefs.GetInt("PlayerTrophy_2") + "," + 
					PlayerPrefs.GetInt("Skill_2") + ";" + 

					PlayerPrefs.GetInt("GetPlayer_3") + "," + 
					PlayerPrefs.GetInt("Score_3") + "," + 
					PlayerPrefs.GetInt("PlayerTrophy_3") + "," + 
					PlayerPrefs.GetInt("Skill_3") + ";" + 

					PlayerPrefs.GetInt("GetPlayer_4") + "," + 
					PlayerPrefs.GetInt("Score_4") + "," + 
					PlayerPrefs.GetInt("PlayerTrophy_4") + "," + 
					PlayerPrefs.GetInt("Skill_4") + ";" + 

					PlayerPrefs.GetInt("GetPlayer_5") + "," + 
					PlayerPrefs.GetInt("Score_5") + "," + 
					PlayerPrefs.GetInt("PlayerTrophy_5") + "," + 
					PlayerPrefs.GetInt("Skill_5") + ";" + 

					PlayerPrefs.GetInt("GetPlayer_6") + "," + 
					PlayerPrefs.GetInt("Score_6") + "," + 
					PlayerPrefs.GetInt("PlayerTrophy_6") + "," + 
					PlayerPrefs.GetInt("Skill_6") + ";" + 

					PlayerPrefs.GetInt("RuneMagnet") + "," + 
					PlayerPrefs.GetInt("RuneLaser") + "," + 
					PlayerPrefs.GetInt("RuneElectric") + "," + 
					PlayerPrefs.GetInt("RuneSword") + "," + 
					PlayerPrefs.GetInt("RuneShield") + ";";
				byte[] savedData = Encoding.Default.GetBytes(plainText);
				
				SavedGameMetadataUpdate.Builder builder = new SavedGameMetadataUpdate.Builder();
				// The description carries the local save time, and SavedGameWritten logs it.
				SavedGameMetadataUpdate updatedMetadata = builder.WithUpdatedDescription("Saved Game at " + System.DateTime.Now).Build();
				
				((GooglePlayGames.PlayGamesPlatform) Social.Active).SavedGame.CommitUpdate(game, updatedMetadata, savedData, SavedGameWritten);
			}
			else
			{
				// Keeps the resolved filename, so later saves write to the same slot.
				mAutoSaveName = game.Filename;
				
				((GooglePlayGames.PlayGamesPlatform) Social.Active).SavedGame.ReadBinaryData(game, SavedGameLoaded);
			}
		}
		else
		{
			Debug.LogWarning("Error opening game: " + status);
		}
	}

	void SavedGameLoaded(SavedGameRequestStatus status, byte[] data) {

		if (status == SavedGameRequestStatus.Success) {
			Debug.Log ("SaveGameLoaded, success=" + status);
			ProcessCloudData (data);
			// Marks the cloud load done only after a successful read; after a failed read or open,
			// CloudLoad stays unset and the loading screen tries again next start.
			NoCloudLoad ();
		} else {
			Debug.LogWarning ("Error reading game: " + status);
			// Only these three language codes get a dialog; any other value shows nothing.
			if(PlayerPrefs.GetString("CurrentLanguage") == "en_US") {
				AndroidMessage.Create ("Connection Response", "Please confirm your network connection and try again.");
			} else if(PlayerPrefs.GetString("CurrentLanguage") == "zh_TW") {
				AndroidMessage.Create ("連接訊息", "請確認網路與版本是否正確後再嘗試。");
			} else if(PlayerPrefs.GetString("CurrentLanguage") == "zh_CN") {
				AndroidMessage.Create ("连接信息", "请确认网路与版本是否正确后再尝试。");
			}
		}
	}
	
	void SavedGameWritten(SavedGameRequestStatus status, ISavedGameMetadata game) {

		if (status == SavedGameRequestStatus.Success) {
			Debug.Log ("Game " + game.Description + " written");
		} else {
			Debug.LogWarning ("Error saving game: " + status);
		}
	}

	void ProcessCloudData(byte[] cloudData) {

		// A null payload leaves every PlayerPrefs key as it was.
		if (cloudData == null) {
			Debug.Log ("No data saved to the cloud yet...");
			return;
		}

		Debug.Log ("Decoding cloud data from bytes.");
		string stringData = Encoding.Default.GetString (cloudData);

		// 合併雲端資料
		Debug.Log ("Merging with existing game progress.");

		// Expects at least eight ';' groups; the empty piece after the trailing separator is
		// ignored.
		string[] player = stringData.Split ( new char[] { ';' });

		string[] player0 = player [0].Split (new char[] { ',' });
		string[] player1 = player [1].Split (new char[] { ',' });
		string[] player2 = player [2].Split (new char[] { ',' });
		string[] player3 = player [3].Split (new char[] { ',' });
		string[] player4 = player [4].Split (new char[] { ',' });
		string[] player5 = player [5].Split (new char[] { ',' });
		string[] player6 = player [6].Split (new char[] { ',' });
		string[] rune = player [7].Split (new char[] { ',' });

		// Cloud values replace local ones key by key, e.g. a local HighestScore of 5000 becomes a
		// cloud 3500; a non-numeric field makes int.Parse throw, leaving the keys before it
		// already written.
		PlayerPrefs.SetInt("CurrentDiamond", int.Parse(player0[0]));
		PlayerPrefs.SetInt("HighestScore", int.Parse(player0[1]));

		PlayerPrefs.SetInt("Score_1", int.Parse(player1[0]));
		PlayerPrefs.SetInt("PlayerTrophy_1", int.Parse(player1[1]));

		PlayerPrefs.SetInt("GetPlayer_2", int.Parse(player2[0]));
		PlayerPrefs.SetInt("Score_2", int.Parse(player2[1]));
		PlayerPrefs.SetInt("PlayerTrophy_2", int.Parse(player2[2]));
		PlayerPrefs.SetInt("Skill_2", int.Parse(player2[3]));

		PlayerPrefs.SetInt("GetPlayer_3", int.Parse(player3[0]));
		PlayerPrefs.SetInt("Score_3", int.Parse(player3[1]));
		PlayerPrefs.SetInt("PlayerTrophy_3", int.Parse(player3[2]));
		PlayerPrefs.SetInt("Skill_3", int.Parse(player3[3]));

		PlayerPrefs.SetInt("GetPlayer_4", int.Parse(player4[0]));
		PlayerPrefs.SetInt("Score_4", int.Parse(player4[1]));
		PlayerPrefs.SetInt("PlayerTrophy_4", int.Parse(player4[2]));
		PlayerPrefs.SetInt("Skill_4", int.Parse(player4[3]));

		PlayerPrefs.SetInt("GetPlayer_5", int.Parse(player5[0]));
		PlayerPrefs.SetInt("Score_5", int.Parse(player5[1]));
		PlayerPrefs.SetInt("PlayerTrophy_5", int.Parse(player5[2]));
		PlayerPrefs.SetInt("Skill_5", int.Parse(player5[3]));

		PlayerPrefs.SetInt("GetPlayer_6", int.Parse(player6[0]));
		PlayerPrefs.SetInt("Score_6", int.Parse(player6[1]));
		PlayerPrefs.SetInt("PlayerTrophy_6", int.Parse(player6[2]));
		PlayerPrefs.SetInt("Skill_6", int.Parse(player6[3]));

		PlayerPrefs.SetInt("RuneMagnet", int.Parse(rune[0]));
		PlayerPrefs.SetInt("RuneLaser", int.Parse(rune[1]));
		PlayerPrefs.SetInt("RuneElectric", int.Parse(rune[2]));
		PlayerPrefs.SetInt("RuneSword", int.Parse(rune[3]));
		PlayerPrefs.SetInt("RuneShield", int.Parse(rune[4]));
	}

	void NoCloudLoad() {
		PlayerPrefs.SetInt ("StoryViewed", 1);
		PlayerPrefs.SetInt ("CloudLoad", 1);
	}
}
