/*
 * Unlocks achievement id on Start; does nothing when signed out.
 */
using UnityEngine;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class UnlockAchievements : MonoBehaviour {

	public string id;

	void Start() {

		GPSManager.Instance.UnlockAchievement (id);
	}
}
