/*
 * Static helpers over Unity's Social API that submit scores, unlock achievements and open the
 * leaderboard and achievement screens, with result callbacks that only log. The constants are the
 * ids passed in as the id arguments, and AllGunsUnlockedAchievementCheck combines
 * PreferenceManager's gun state with UnlockAchievement.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;



public class PlayServicesManager{


	public const string LEADERBOARD_ID_MISSIONS = "LEADERBOARD_ID_PLACEHOLDER";
	public const string LEADERBOARD_ID_XP = "";

	//Achievements
	public const string A_FIRST_BLOOD="ACHIEVEMENT_ID_PLACEHOLDER_01";
	public const string A_UNLOCKED_ALL_WEAPON="ACHIEVEMENT_ID_PLACEHOLDER_02";
	public const string A_DESTROYED_FIRST_TANK="ACHIEVEMENT_ID_PLACEHOLDER_03";
	public const string A_STACKED_FIRST_HELI="ACHIEVEMENT_ID_PLACEHOLDER_04";
	public const string A_HEAD_SHOT1="ACHIEVEMENT_ID_PLACEHOLDER_05";
	public const string A_HEAD_SHOT10="ACHIEVEMENT_ID_PLACEHOLDER_06";
	public const string A_HEAD_SHOT25="ACHIEVEMENT_ID_PLACEHOLDER_07";
	public const string A_HEAD_SHOT50="ACHIEVEMENT_ID_PLACEHOLDER_08";

	public const string A_DISTANCE_SHOT1="ACHIEVEMENT_ID_PLACEHOLDER_09";
	public const string A_DISTANCE_SHOT10="ACHIEVEMENT_ID_PLACEHOLDER_10";
	public const string A_DISTANCE_SHOT25="ACHIEVEMENT_ID_PLACEHOLDER_11";
	public const string A_DISTANCE_SHOT50="ACHIEVEMENT_ID_PLACEHOLDER_12";

	public const string A_UNTOUCHABLE1="ACHIEVEMENT_ID_PLACEHOLDER_13";
	public const string A_UNTOUCHABLE5="ACHIEVEMENT_ID_PLACEHOLDER_14";
	public const string A_UNTOUCHABLE10="ACHIEVEMENT_ID_PLACEHOLDER_15";
	public const string A_UNTOUCHABLE50="ACHIEVEMENT_ID_PLACEHOLDER_16";

	public static void SubmitScore(int score , string id){
		// Scores are dropped silently when no user is signed in; UnlockAchievement has no such
		// check.
		if(!Social.localUser.authenticated)
		{
			return;
		}
		
		Social.ReportScore(score, id, OnSubmitScore);
	}

	static void OnSubmitScore(bool result) {
		Debug.Log("GPGUI: OnSubmitScore: "+result);
	}
	
	public static void ShowLeaderboard(){
			Social.ShowLeaderboardUI ();
	}

	public static void UnlockAchievement(string achievementId){
		// Reporting 100 percent progress fully unlocks the achievement.
		Social.ReportProgress(achievementId, 100.0, OnUnlockAC);
	}

	public static void OnUnlockAC(bool result){
		Debug.Log ("OnUnlockAC "+ result);
	}



	public static void ShowAchievement(){
			Social.ShowAchievementsUI ();
	}

	public static void AllGunsUnlockedAchievementCheck(){
		bool allGunsUnlocked = true;

		// Checks gun indices 2 through 8, seven guns in all, and stops at the first locked one;
		// indices below 2 are not checked.
		for (int i = 2; i <= 8; i++) {
			if(!PreferenceManager.getIsGunUnLocked(i))
			{
				allGunsUnlocked = false;
				break;
			}
			
		}
		
		// Reported again on every call while all seven guns stay unlocked.
		if (allGunsUnlocked) {
			UnlockAchievement(A_UNLOCKED_ALL_WEAPON);
		}	
	}

}
