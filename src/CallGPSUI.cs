/*
 * On click, opens the leaderboard list, the achievements screen or both, depending on the two
 * inspector flags.
 */
using UnityEngine;

public class CallGPSUI : MonoBehaviour {

	public bool isLeaderboardMenuUI;
	public bool isAchievementsUI;

	void OnClick () {

		if (isLeaderboardMenuUI) {
			GPSManager.Instance.ShowAllLeaderboardUI();
		}
		if (isAchievementsUI) {
			GPSManager.Instance.ShowAchievementsUI();
		}
	}
}
