/*
 * Plays the game's sound effects and stage music, gated by sound and music settings stored in
 * PlayerPrefs. Start reads both settings, starts the stage track and sets the two UI toggles to
 * match. The toggle handlers store "on" or "off" and pause or resume the music. Every effect
 * method checks the sound flag before playing its AudioSource.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundManager : MonoBehaviour {
	public static SoundManager instance = null;
	
	public AudioSource heroHu;
	public AudioSource heroFly;
	public AudioSource heroDie;
	public AudioSource[] backgrounds;
	public AudioSource scoreCoin;
	public AudioSource scoreNewBestScore;
	public AudioSource buttonTouch;
	public AudioSource weaponBomp;
	public AudioSource weaponFire;
	public AudioSource powerRefill;
	public AudioSource kameFire;
	public AudioSource transformStart;
	public AudioSource dragonRecall;
	
	public GameObject toggleSoundOb;
	public GameObject toggleMusicOb;
	
	private bool isSound = true;
	private bool isMusic = true;
		
	void Awake () {
		if (instance == null) {
          instance = this;
      	}else if(instance != this) {
          Destroy (gameObject);
      	}
	}
	
	// Use this for initialization
	void Start () {
		initSound();
	}
	
	public void initSound() {
		string isSoundString = PlayerPrefs.GetString ("sound_on", "empty");
		
		// A missing key reads as "empty" and counts as on; anything stored other than "on" counts
		// as off.
		if (isSoundString == "empty") {
			isSound = true;
		}
		else if (isSoundString == "on") {
			isSound = true;
		}
		else {
			isSound = false;
		}
		
		string isMusicString = PlayerPrefs.GetString ("music_on", "empty");
		
		// Music uses the same rule: missing or "on" means enabled.
		if (isMusicString == "on" || isMusicString == "empty") {
			isMusic = true;
		}
		else {
			isMusic = false;
		}
		
		playBgMusic();
		
		Toggle toggleSoundCom = toggleSoundOb.GetComponent<Toggle>();
		Toggle toggleMusicCom = toggleMusicOb.GetComponent<Toggle>();
		
		// The toggles are set to the stored values after the music has started.
		toggleSoundCom.isOn = isSound;
		toggleMusicCom.isOn = isMusic;
	}
	
	public void toggleSound (bool onOff) {
		isSound = onOff;
		
		if (isSound) {
			PlayerPrefs.SetString ("sound_on", "on");
		}
		else {
			PlayerPrefs.SetString ("sound_on", "off");
		}
	}
	
	public void toggleMusic (bool onOff) {
		isMusic = onOff;
		
		if (isMusic) {
			PlayerPrefs.SetString ("music_on", "on");
			playBgMusic();
		}
		else {
			PlayerPrefs.SetString ("music_on", "off");
			pauseBgMusic();
		}
	}
	
	public void playBgMusic() {
		if (isMusic) {
			backgrounds[getBackgroundMusicIndex()].Play();
		}
	}
	
	private int getBackgroundMusicIndex() {
		// Tracks are chosen cyclically by stage: stage 5 with 3 tracks plays index 2.
		return Config.getCurrentStage() % backgrounds.Length;
	}
	
	public void pauseBgMusic() {
		// Only the track for the current stage is checked and paused; other tracks are left
		// untouched.
		if (backgrounds[getBackgroundMusicIndex()].isPlaying) {
			backgrounds[getBackgroundMusicIndex()].Pause();
		}
	}
	
	public void playCoin() {
		if (isSound) {
			scoreCoin.Play();
		}
	}
	
	public void playBestScore() {
		if (isSound) {
			scoreNewBestScore.Play();
		}
	}
	
	public void playButtonTouch() {
		if (isSound) {
			buttonTouch.Play();
		}
	}
	
	public void playHeroHu() {
		if (isSound) {
			heroHu.Play();
		}
	}
	
	public void playHeroFly() {
		if (isSound) {
			heroFly.Play();
		}
	}
	
	public void playWeaponBomp() {
		if (isSound) {
			weaponBomp.Play();
		}
	}
	
	public void playWeaponFire() {
		if (isSound) {
			weaponFire.Play();
		}
	}
	
	public void playPowerRefill() {
		if (isSound) {
			powerRefill.Play();
		}
	}
	
	/// <summary>
	/// A transformation starts two sources together, the blast sound and the transform sound.
	/// </summary>
	public void playTransform() {
		if (isSound) {
			kameFire.Play();
			transformStart.Play();
		}
	}
	
	public void playKamehameha() {
		if (isSound) {
			kameFire.Play();
		}
	}
	
	public void playDragonRecall() {
		if (isSound) {
			dragonRecall.Play();
		}
	}
	
	public void playDie() {
		if (isSound) {
			heroDie.Play();
		}
	}
	
	public void ClickToggleSound() {
		// Reads the toggle's new state and applies it, then plays the click only if sound is still
		// on after the change.
		Toggle toggleSoundCom = toggleSoundOb.GetComponent<Toggle>();
		
		toggleSound(toggleSoundCom.isOn);
		playButtonTouch();
	}
	
	public void ClickToggleMusic() {
		Toggle toggleMusicCom = toggleMusicOb.GetComponent<Toggle>();
		
		toggleMusic(toggleMusicCom.isOn);
		playButtonTouch();
	}
}
