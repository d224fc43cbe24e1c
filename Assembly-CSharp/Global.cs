/*
 * Sends the best score saved in PlayerPrefs, and each saved progress flag, to the Android plugin's
 * leaderboard and achievement calls.
 */
using UnityEngine;

public class Global : MonoBehaviour {

	public static void UPDATE_LEADERBOARD (AndroidPlugin objAndroidPlugin) {

			// A missing bestScore key reads as 0, so a score is still submitted.
			objAndroidPlugin.updateScores (PlayerPrefs.GetInt ("bestScore"), "LEADERBOARD_ID_PLACEHOLDER");

		// Flags are compared as the exact string "True"; an unset key defaults to "False" and
		// skips the unlock, while a set flag repeats its unlock call on every run.
		if(PlayerPrefs.GetString("Main_Gate_Cleared", "False")=="True"){
			objAndroidPlugin.unlockAchivement("ACHIEVEMENT_MAIN_GATE_ID_PLACEHOLDER");
		}
		if(PlayerPrefs.GetString("Main_Compound_Cleared", "False")=="True"){
			objAndroidPlugin.unlockAchivement("ACHIEVEMENT_MAIN_COMPOUND_ID_PLACEHOLDER");
		}
		if(PlayerPrefs.GetString("Side_Tower_Disabled", "False")=="True"){
			objAndroidPlugin.unlockAchivement("ACHIEVEMENT_SIDE_TOWER_ID_PLACEHOLDER");
		}
		if(PlayerPrefs.GetString("Surrounding_Area_Secured", "False")=="True"){
			objAndroidPlugin.unlockAchivement("ACHIEVEMENT_SURROUNDING_AREA_ID_PLACEHOLDER");
		}
		if(PlayerPrefs.GetString("Undefeatable_Courage", "False")=="True"){
		objAndroidPlugin.unlockAchivement("ACHIEVEMENT_UNDEFEATABLE_COURAGE_ID_PLACEHOLDER");
		}

	}
}
