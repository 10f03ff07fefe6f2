/*
 * Tracks the hero's life and power during a stage and draws both as horizontal bar scales.
 * Capacities grow with the current super saiyan level read from GameManager, and power refills a
 * fixed step each second while Config reports play in progress. decreasePower and decreaseLife
 * return whether a cost or hit was absorbed; a fatal hit either ends the run after a delay or
 * pauses the game for the save-me panel. Timed invulnerability and free-power windows bypass both
 * decreases.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerManager : MonoBehaviour {

	public static PowerManager instance = null;
	public Image lifeLine;
	public Image powerLine;
	
	public Image bossLife;
	
	/// <summary>
	/// Power added on each restore tick, which runs once a second.
	/// </summary>
	public int powerRestoreStep;
	
	private int currentPower;
	private int currentLife;
	
	/// <summary>
	/// Defaults that refill, refillLife and refillPower replace with base × (level + 1).
	/// </summary>
	private int maxPower = 100;
	private int maxLife = 50;
	
	private int basePower = 100;
	private int baseLife = 50;
	
	private bool isUnlimitedPower;
	private bool isUnlimitedLife;
	
	void Awake () {
		if (instance == null) {
          instance = this;
      	}else if(instance != this) {
          Destroy (gameObject);
      	}
	}
	
	// Use this for initialization
	void Start () {
		refill();
		// First tick after 1 s, then every 1 s; each tick does nothing while
		// Config.isPlayingGame() is false.
		InvokeRepeating("autoRestorePower", 1f, 1f);
	}
	
	public void initPower() {
		setBossLife(0f);
	}
	
	private void autoRestorePower () {
		if (Config.isPlayingGame()) {
			if (currentPower < maxPower) {
				currentPower += powerRestoreStep;
				
				// Clamps overshoot: with max 100, current 95 and step 10, power becomes 100, not
				// 105.
				if (currentPower > maxPower) {
					currentPower = maxPower;
				}
				
				updateUIPower();
			}
		}
	}
	
	public void refill() {
		int ssL = GameManager.instance.getCurrentSuperSaiyanLevel();
		
		if (ssL < 0) {
			ssL = 0;
		}
		
		// A negative level is treated as 0; level 2 gives maxLife 150 and maxPower 300.
		maxLife = baseLife * (ssL + 1);
		maxPower = basePower * (ssL + 1);
		
		currentPower = maxPower;
		currentLife = maxLife;
		
		updateUI();
	}
	
	public void refillLife() {
		int ssL = GameManager.instance.getCurrentSuperSaiyanLevel();
		
		if (ssL < 0) {
			ssL = 0;
		}
		
		maxLife = baseLife * (ssL + 1);
		currentLife = maxLife;
		updateUILife();
	}
	
	public void refillPower() {
		int ssL = GameManager.instance.getCurrentSuperSaiyanLevel();
		
		if (ssL < 0) {
			ssL = 0;
		}
		
		maxPower = basePower * (ssL + 1);
		
		currentPower = maxPower;
		updateUIPower();
	}
	
	public void setBossLife(float lifeVal) {
		// Exactly 0 hides the boss bar rather than drawing it at zero width.
		if (lifeVal == 0) {
			bossLife.enabled = false;
		}
		else {
			bossLife.enabled = true;
			bossLife.transform.localScale = new Vector3(lifeVal, 1f, 1f);
		}
	}
	
	public bool decreasePower(int val) {
		if (isUnlimitedPower) {
			return true;
		}
		
		if (val <= currentPower) {
			currentPower -= val;
			updateUIPower();
			return true;
		}
		
		// The hit sound plays only when the cost cannot be paid; decreaseLife, by contrast, plays
		// it on every hit.
		SoundManager.instance.playHeroHu();
		
		return false;
	}
	
	public bool decreaseLife(int val) {
		if (isUnlimitedLife) {
			return true;
		}
		
		SoundManager.instance.playHeroHu();
		
		if (val <= currentLife) {
			currentLife -= val;
			updateUILife();
			return true;
		}
		
		// transform back if current level > 0
		if (GameManager.instance.getCurrentSuperSaiyanLevel() > 0) {
			// The same check is repeated after transformBack, so it can succeed only if that call
			// changed currentLife.
			GameManager.instance.transformBack();
			
			if (val <= currentLife) {
				currentLife -= val;
				updateUILife();
				return true;
			}
		}
		
		// Either way the call returns false: one path ends the run 2.5 s later through
		// prepareToDie, and the other pauses and offers the save-me panel.
		if (GameManager.instance.isSavedMe()) {
			// hit and dead
			Config.setCurrentStageBack();
			Hero.instance.destroyMe();
			Hero.instance.gameObject.SetActive(false);
			SoundManager.instance.playDie();
			EffectManager.instance.showManyBomp(Hero.instance.gameObject.transform.position);
			
			Invoke("prepareToDie", 2.5f);
		}
		else {
			Config.setPauseGame();
			GamePadEventHandler.instance.showSaveMePanel();
		}
		
		return false;
	}
	
	private void prepareToDie() {
		GameManager.instance.endGame();
	}
	
	public void updateUI () {
		updateUILife();
		updateUIPower();
	}
	
	public void updateUILife () {
		// maxLife is at least 50 after any refill, so the ratio stays defined; 25 of 150 gives a
		// scale of about 0.17.
		float d = (float) currentLife / (float) maxLife;
		lifeLine.transform.localScale = new Vector3(d, 1f, 1f);
	}
	
	public void updateUIPower () {
		float d = (float) currentPower / (float) maxPower;
		powerLine.transform.localScale = new Vector3(d, 1f, 1f);
	}
	
	public int getCurrentPower() {
		return currentPower;
	}
	
	public void startUnlimitedPower() {
		isUnlimitedPower = true;
		Hero.instance.startUnlimitedPowerEffect();
		
		// Cancelling first restarts the 5 s window, so repeated pickups extend it instead of
		// stacking timers.
		CancelInvoke("stopUnlimitedPower");
		Invoke("stopUnlimitedPower", 5f);
	}
	
	public void stopUnlimitedPower() {
		isUnlimitedPower = false;
		Hero.instance.endUnlimitedPowerEffect();
	}
	
	public void startUnlimitedLife() {
		Hero.instance.startUnlimitedLifeEffect();
		isUnlimitedLife = true;
		
		CancelInvoke("stopUnlimitedLife");
		Invoke("stopUnlimitedLife", 10f);
	}
	
	public void startUnlimitedLifeShort() {
		Hero.instance.startUnlimitedLifeEffect();
		isUnlimitedLife = true;
		
		CancelInvoke("stopUnlimitedLife");
		// Shares the stop timer with startUnlimitedLife, so calling this during a 10 s window cuts
		// it down to 5 s from now.
		Invoke("stopUnlimitedLife", 5f);
	}
	
	public void stopUnlimitedLife() {
		Hero.instance.endUnlimitedLifeEffect();
		
		isUnlimitedLife = false;
	}
}
