/*
 * Drives the character-upgrade market screen, where stored coins are spent to raise each
 * character's super saiyan level. Start loads the coin total from PlayerPrefs, shows it, reads the
 * sound setting and opens the upgrade view for the character index held in Config. buySSJGoku
 * checks the level rules and the price, deducts and saves coins, then asks Config to record the
 * new level. Feedback goes through MessageBox.instance, which is also the first layer ClickBack
 * closes, before the hero grid is restored or the scene is left.
 */
using UnityEngine;
using UnityEngine.UI;

public class MarketEventHandler : MonoBehaviour {
	/// <summary>
	/// Set by the first instance's Awake; any later copy destroys its own GameObject.
	/// </summary>
	public static MarketEventHandler instance;
	/// <summary>
	/// Read only by ClickBack once nothing is open: "title" leads to the Title scene, and any other
	/// value leads to Main.
	/// </summary>
	public static string fromScene = "title";
	
	public Text txtCoin;
	
	public AudioSource newLevelSound;
	public AudioSource touchSound;
	public AudioSource shiftSound;
	
	public GameObject messageBoxOb;
	
	private bool isSound = true;
	
	/// <summary>
	/// In-memory copy of the stored "total_coin" value; Start loads it, and buySSJGoku lowers it
	/// and writes it back at once.
	/// </summary>
	private int totalCoin;
	
	public HeroSelectBox[] heroBoxes;
	
	public GameObject[] characterScrollRects;
	
	public GameObject heroRect;
	
	void Awake () {
		if (instance == null) {
          instance = this;
      	} else if(instance != this) {
          Destroy (gameObject);
      	}
      	
      	// Runs in Awake, ahead of Start, which then asks Config for the character index.
      	Config.setupSuperSaiyanLevel();
	}
	
	// Use this for initialization
	void Start () {
		loadScoreFromRef();
		updateUICoinAndLevel();
		// If the box starts inactive, activating it here lets its Awake register
		// MessageBox.instance and its Start hide it again.
		messageBoxOb.SetActive(true);
		initSound();
		
		selectCharacterUpgradeBox(Config.getCharacterIndex());
		
		Config.resetTimeScale();
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			ClickBack();
		}
	}
	
	public void updateHeroBoxSelectUI(int heroBoxIndex) {
		heroBoxes[heroBoxIndex].updateUI();
	}
	
	public void resetHeroBox() {
		for (int i = 0; i < heroBoxes.Length; i++) {
			heroBoxes[i].setNormal();
		}
	}
	
	public void initSound() {
		string isSoundString = PlayerPrefs.GetString ("sound_on", "empty");
		
		// A missing key reads as "empty" and counts as on; any stored value other than "on" turns
		// sound off.
		if (isSoundString == "empty") {
			isSound = true;
		}
		else if (isSoundString == "on") {
			isSound = true;
		}
		else {
			isSound = false;
		}
	}
	
	public void updateUICoinAndLevel() {
		// Custom format with literal spaces: 1234567 shows as "1 234 567", and a zero total
		// renders as an empty string because "#" prints no digit for zero.
		txtCoin.text = totalCoin.ToString ("### ### ###");
	}
	
	public void ClickToRate() {
		if (Config.isIOS()) {
			Application.OpenURL(Config.rateiOSURL);
		}
		else if (Config.isAndroid()) {
			Application.OpenURL(Config.rateAndroidURL);
		}
		else {
			Application.OpenURL(Config.rateWebURL);
		}
	}
	
	public void ClickShareFacebook() {
		Application.OpenURL(Config.facebookShareURL);
	}
	
	public void ClickPlay() {
		Application.LoadLevel("Main");
	}
	
	public void ClickToTitle() {
		Application.LoadLevel("Title");
	}
	
	/// <summary>
	/// Escape and the back button share one order: close an open message box first, else go from a
	/// character scroll view back to the hero grid, else leave the scene.
	/// </summary>
	public void ClickBack() {
		if (isSound) {
			touchSound.Play();
		}
		
		if (MessageBox.instance.gameObject.activeSelf) {
			MessageBox.instance.ClickOK();
		}
		else if (!heroRect.activeSelf) {
			heroRect.SetActive(true);
			
			for (int i = 0; i < characterScrollRects.Length; i++) {
				characterScrollRects[i].SetActive(false);
			}
			
			playShiftSound();
		}
		else if (fromScene == "title") {
			ClickToTitle();
		}
		else {
			ClickPlay();
		}
	}
	
	public void saveTotalCoinToRef() {
		PlayerPrefs.SetInt ("total_coin", totalCoin);
	}
	
	public void loadScoreFromRef() {
		totalCoin = PlayerPrefs.GetInt ("total_coin", 0);
	}
	
	public void ClickBuyCoin() {
		if (isSound) {
			touchSound.Play();
		}
		Application.LoadLevel("BuyCoin");
	}
	
	public void ClickFreeCoin() {
		if (isSound) {
			touchSound.Play();
		}
		Config.fromSceneToFree = "market";
		Application.LoadLevel("FreeCoin");
	}
	
	public void playTouchSound() {
		if (isSound) {
			touchSound.Play();
		}
	}
	
	public void playShiftSound() {
		if (isSound) {
			shiftSound.Play();
		}
	}
	
	/// <summary>
	/// Checks run in a fixed order, and only the first that matches applies: the character-2
	/// prerequisite, then level order, then price.
	/// </summary>
	public void buySSJGoku(int level, int price, int cIndex = 0) {
		
		string levelString;
		
		int gokuLevel = 0;
		int vegetaLevel = 0;
		bool isBlockUpgrade = false;
		int currentLevel = Config.getMaxSuperSaiyanLevelByIndex(cIndex);
		
		// Character 2 needs characters 0 and 1 both at the target level or above; buying level 3
		// with levels 3 and 2 is blocked.
		if (cIndex == 2) {
			gokuLevel = Config.getMaxSuperSaiyanLevelByIndex(0);
			vegetaLevel = Config.getMaxSuperSaiyanLevelByIndex(1);
			
			if (gokuLevel < level || vegetaLevel < level) {
				isBlockUpgrade = true;
			}
		}
		
		if (isSound) {
			touchSound.Play();
		}
		
		if (isBlockUpgrade) {
			MessageBox.instance.showInfoBox ("Gok.Z and Veget.Z level " + level.ToString() + " are required to upgrade", "OK");
		}
		else if (currentLevel < level - 1) {
			MessageBox.instance.showInfoBox ("Level " + (level - 1).ToString() + " is required to upgrade to level " + level.ToString(), "OK");
		}
		else if (price <= totalCoin) {
			totalCoin -= price;
			saveTotalCoinToRef();
			
			Config.setMaxSuperSaiyanLevel(level, cIndex);
			
			levelString = level.ToString();
			// Levels 21 and 22 get names in the message instead of numbers; all other levels show
			// as digits.
			if (level == 21) {
				levelString = "God";
			}
			else if (level == 22) {
				levelString = "God SSJ";
			}
			
			MessageBox.instance.showInfoBox ("Cool! You are SUPER SAIYAN " + levelString, "OK");
			
			if (isSound) {
				newLevelSound.Play();
			}
		}
		else {
			MessageBox.instance.showBoxNotEnoughCoin("Not enough Coin!");
		}
		
		// Runs after every branch, so the coin label is refreshed even when the purchase was
		// refused.
		updateUICoinAndLevel();
	}
	
	public void selectCharacterUpgradeBox(int boxIndex) {
		heroRect.SetActive(false);
		// Other scroll rects are left as they are; ClickBack hides all of them when returning to
		// the hero grid.
		characterScrollRects[boxIndex].SetActive(true);
	}
}
