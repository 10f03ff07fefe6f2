using UnityEngine;

/// <summary>
/// Shared game state and settings: play state, the view and lanes, the saved stage, the bought super
/// saiyan levels, the chosen character and the store links.
/// </summary>
public static class Config {

	#region Public field

	// The view's bottom corners in world units
	public static Vector3 vBottomLeft = new Vector3(-9f, -5f, 0f);
	public static Vector3 vBottomRight = new Vector3(9f, -5f, 0f);

	// The three lane heights
	public static float[] heroLinesY = { -3f, 0f, 3f };

	// Movement scale per frame
	public static float platformRate = 1f;

	public static float heroStartX;

	public static bool isMagnet;
	public static bool isDoubleCoin;

	public static string fromSceneToFree = "title";

	public static string rateAndroidURL = "market://details?id=" + Application.identifier;
	public static string rateiOSURL = "itms-apps://itunes.apple.com/app/" + Application.identifier;
	public static string rateWebURL = "https://play.google.com/store/apps/details?id=" + Application.identifier;
	public static string facebookShareURL = "https://www.facebook.com/sharer/sharer.php?u=" + rateWebURL;
	#endregion

	#region Private field

	private static bool isPlaying;

	// Bought level of each character
	private static int[] superSaiyanLevels = new int[3];
	#endregion



	#region Play state
	public static bool isPlayingGame() {
		return isPlaying;
	}

	public static void setStartGame() {
		isPlaying = true;
	}

	public static void setPauseGame() {
		isPlaying = false;
	}

	public static void pauseTimeScale() {
		Time.timeScale = 0f;
	}

	public static void resetTimeScale() {
		Time.timeScale = 1f;
	}
	#endregion

	#region Saved values
	public static void setupDoubleCoin() {
		isDoubleCoin = PlayerPrefs.GetInt("is_double_coin", 0) == 1;
	}

	public static int getCurrentStage() {
		return PlayerPrefs.GetInt("current_stage", 0);
	}

	public static void setCurrentStageNext() {
		PlayerPrefs.SetInt("current_stage", getCurrentStage() + 1);
	}

	public static void setCurrentStageBack() {
		if(getCurrentStage() > 0) {
			PlayerPrefs.SetInt("current_stage", getCurrentStage() - 1);
		}
	}

	public static void setupSuperSaiyanLevel() {
		for(int i = 0; i < superSaiyanLevels.Length; i++) {
			superSaiyanLevels[i] = PlayerPrefs.GetInt("ssj_level_" + i, 0);
		}
	}

	public static int getMaxSuperSaiyanLevelByIndex(int index) {
		return superSaiyanLevels[index];
	}

	public static void setMaxSuperSaiyanLevel(int level, int index) {
		superSaiyanLevels[index] = level;
		PlayerPrefs.SetInt("ssj_level_" + index, level);
	}

	public static int getCharacterIndex() {
		return PlayerPrefs.GetInt("character_index", 0);
	}

	public static void setCharacterIndex(int index) {
		PlayerPrefs.SetInt("character_index", index);
	}
	#endregion

	#region Platform
	public static bool isAndroid() {
		return Application.platform == RuntimePlatform.Android;
	}

	public static bool isIOS() {
		return Application.platform == RuntimePlatform.IPhonePlayer;
	}
	#endregion
}
