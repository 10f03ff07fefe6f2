/*
 * Counts coins during a run and, at the end, adds them with stage and boss bonuses to the coin
 * total stored under "total_coin". updatePanelScore saves the new total first, then reveals the
 * figures one by one on a repeating 0.7 s timer, finishing by pausing the time scale and showing
 * ads. increaseCoin honours the double-coin flag in Config, and startMagnet and endMagnet switch
 * the magnet flag in Config on a timer.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {
	public static ScoreManager instance = null;
	
	public Text txtCoin;
	public Text txtPanelCoin;
	public Text txtBossBonusCoin;
	public Text txtLevelBonusCoin;
	public Text txtLevelBonusCoin1;
	public Text txtCurrentCoin;
	public Text txtCurrentCoin1;
	public Text txtTotalCoin;
	
	public GameObject btnPlay;
	public GameObject btnStore;
	public GameObject gameScorePanel;
	
	/// <summary>
	/// Coins for the current run only; it is added to the persisted total in updatePanelScore.
	/// </summary>
	private int coinCount;
	private int totalCoin;
	
	private int bossBonusCoin;
	private int levelBonusCoin;
	private int currentLevelCoin;
	
	/// <summary>
	/// Only ever incremented, so the reveal steps 0 to 4 run once per scene instance.
	/// </summary>
	private int uiUpdateIndex;
	
	void Awake () {
		if (instance == null) {
          instance = this;
      	}else if(instance != this) {
          Destroy (gameObject);
      	}
	}
	
	// Use this for initialization
	void Start () {
		initScore();
		Config.setupDoubleCoin();
		
		// Panel texts start empty and are filled step by step by the reveal.
		txtCurrentCoin.text = txtCurrentCoin1.text = string.Empty; 
		txtTotalCoin.text = string.Empty;
		
		txtLevelBonusCoin.text = txtLevelBonusCoin1.text = string.Empty;
		txtBossBonusCoin.text = string.Empty;
		txtPanelCoin.text = string.Empty;
	}
	
	public void showPanel() {
		gameScorePanel.SetActive(true);
		updatePanelScore();
	}
	
	public void startMagnet() {
		if (Config.isMagnet) {
			// A running magnet has its end cancelled, so each pickup gives a full 15 s from the
			// latest call.
			CancelInvoke ("endMagnet");
		}
		
		Config.isMagnet = true;
		Invoke ("endMagnet", 15f);
	}
	
	public void endMagnet() {
		Config.isMagnet = false;
	}
	
	private void playCoinSound() {
		SoundManager.instance.playCoin();
	}
	
	/// <summary>
	/// Each call adds coinCount and both bonuses to the stored total again and starts another reveal.
	/// Stage index 2, one boss and 35 coins give a level bonus of 60, a boss bonus of 20 and a
	/// stage total of 115.
	/// </summary>
	public void updatePanelScore() {
		// Coins spent or granted since the scene started are in the stored total.
		loadScoreFromRef();
		totalCoin += coinCount;
		
		bossBonusCoin = EnemyWeaponManager.instance.getNumOfBosses() * 20;
		totalCoin += bossBonusCoin;
		
		levelBonusCoin = (Config.getCurrentStage () + 1) * 20;
		totalCoin += levelBonusCoin;
		
		currentLevelCoin = bossBonusCoin + levelBonusCoin + coinCount;
		
		saveTotalCoinToRef();
		
		// Step 0 runs at once and step 4 at 2.8 s.
		InvokeRepeating ("updateScoreUIDelay", 0f, 0.7f);
	}
	
	private void updateScoreUIDelay() {
		switch (uiUpdateIndex) {
			case 0:
				SoundManager.instance.playCoin();
				
				// A "### ###" format prints nothing for zero, so zero values are written as "0"
				// explicitly.
				if (levelBonusCoin == 0) {
					txtLevelBonusCoin1.text = txtLevelBonusCoin.text = "0";
				}
				else {
					txtLevelBonusCoin1.text = txtLevelBonusCoin.text = levelBonusCoin.ToString("### ###");
				}
			break;
			
			case 1:
				SoundManager.instance.playCoin();
				
				if (coinCount == 0) {
					txtPanelCoin.text = "0";
				}
				else {
					txtPanelCoin.text = coinCount.ToString("### ###");
				}
			break;
			
			case 2:
				SoundManager.instance.playCoin();
				
				if (bossBonusCoin == 0) {
					txtBossBonusCoin.text = "0";
				}
				else {
					txtBossBonusCoin.text = bossBonusCoin.ToString("### ###");
				}
			break;
			
			case 3:
				SoundManager.instance.playCoin();
				txtCurrentCoin1.text = txtCurrentCoin.text = currentLevelCoin.ToString("### ###");
			break;
			
			case 4:
				SoundManager.instance.playButtonTouch();
				txtTotalCoin.text = totalCoin.ToString("### ###");
				
				// The last step stops the repeating timer before pausing the time scale and
				// showing ads.
				CancelInvoke ("updateScoreUIDelay");
				Config.pauseTimeScale();
				AdsManager.showAds();
			break;
		}
		
		uiUpdateIndex ++;
	}
	
	public void hidePanel() {
		gameScorePanel.SetActive(false);
	}
	
	public void initScore() {
		loadScoreFromRef();
		updateUI();
	}
	
	public void loadScoreFromRef() {
		totalCoin = PlayerPrefs.GetInt ("total_coin", 0);
	}
	
	public void saveTotalCoinToRef() {
		PlayerPrefs.SetInt ("total_coin", totalCoin);
	}

	public void savePlayerPrefs() {
	
		saveTotalCoinToRef();
	
	}
	
	public void resetScore() {
		coinCount = 0;
		updateUI();
	}
	
	public void updateUI () {
		updateCoinUI();
	}
	
	public void pauseScoreCounting() {
		// Cancels every pending Invoke on this component, including the magnet end and the panel
		// reveal.
		CancelInvoke();
	}
	
	public void increaseCoin(int val = 1) {
		if (Config.isDoubleCoin) {
			// With double coin on, a pickup worth 3 adds 6.
			coinCount += (val * 2);
		}
		else {
			coinCount += val;
		}
		updateCoinUI();
	}
	
	private void updateCoinUI() {
		txtCoin.text = coinCount.ToString();
	}
}
