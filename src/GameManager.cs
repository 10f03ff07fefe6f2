using UnityEngine;

/// <summary>
/// Play scene manager: holds the hero, the super saiyan level of this game and the one save a game,
/// and starts and ends play.
/// </summary>
public class GameManager : MonoBehaviour {
	public static GameManager instance = null;

	public GameObject hero;

	private int currentSuperSaiyanLevel;
	private bool isSaved;

	void Awake () {
		if (instance == null) {
			instance = this;
		} else if(instance != this) {
			Destroy (gameObject);
		}

		// Set here because PowerManager.Start reads it
		Config.setupSuperSaiyanLevel();
		currentSuperSaiyanLevel = Config.getMaxSuperSaiyanLevelByIndex(Config.getCharacterIndex());
	}

	void Start () {
		Config.resetTimeScale();
		Config.setStartGame();
		PowerManager.instance.initPower();
	}

	public GameObject getHeroGameObject() {
		return hero;
	}

	public int getCurrentSuperSaiyanLevel() {
		return currentSuperSaiyanLevel;
	}

	/// <summary>
	/// One level down, with life refilled at the new maximum.
	/// </summary>
	public void transformBack() {
		currentSuperSaiyanLevel--;
		PowerManager.instance.refillLife();
	}

	public bool isSavedMe() {
		return isSaved;
	}

	public void saveMe() {
		isSaved = true;
		PowerManager.instance.refill();
		PowerManager.instance.startUnlimitedLifeShort();
	}

	public void rewardCoin(int coin) {
		ScoreManager.instance.increaseCoin(coin);
	}

	public void endGame() {
		Config.setPauseGame();
		ScoreManager.instance.showPanel();
	}
}
