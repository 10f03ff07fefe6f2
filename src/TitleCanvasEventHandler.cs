/*
 * Runs the title screen: it reads the sound and music settings, plays the stage track, sets up ads
 * and the double-coin state, and routes buttons to the play, free-coin and market scenes. Escape
 * quits the app, but only once a 0.5 s delay after Start has passed. The settings logic mirrors
 * SoundManager and writes the same PlayerPrefs keys, so both screens stay in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleCanvasEventHandler : MonoBehaviour {
	public AudioSource touchSound;
	public AudioSource[] backgrounds;
	
	public GameObject toggleSoundOb;
	public GameObject toggleMusicOb;
	
	private bool canBackToQuite;
	
	private bool isSound = true;
	private bool isMusic = true;
	
	// Use this for initialization
	void Start () {
		// The settings must be read before playBgMusic, because it checks isMusic.
		initSound();
		
		playBgMusic();
		
		AdsManager.initAds();
		AdsManager.initVideoAds();
		
		Config.setupDoubleCoin();
		
		// When Config reports double coin, the pack is also marked as purchased in the SIS
		// purchase database.
		if (Config.isDoubleCoin) {
			SIS.DBManager.SetToPurchased("bat_coin_doubler_pack");
		}
		
		// Escape is ignored for the first 0.5 s after the scene starts.
		Invoke("turnOnBackToQuite", 0.5f);
	}
	
	private void turnOnBackToQuite() {
		canBackToQuite = true;
	}
	
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape)) {
			if (canBackToQuite) {
				Application.Quit();
			}
		}
	}
	
	public void initSound() {
		string isSoundString = PlayerPrefs.GetString ("sound_on", "empty");
		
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
		
		// A missing music key counts as on, as in SoundManager.
		if (isMusicString == "on" || isMusicString == "empty") {
			isMusic = true;
		}
		else {
			isMusic = false;
		}
		
		Toggle toggleSoundCom = toggleSoundOb.GetComponent<Toggle>();
		Toggle toggleMusicCom = toggleMusicOb.GetComponent<Toggle>();
		
		toggleSoundCom.isOn = isSound;
		toggleMusicCom.isOn = isMusic;
	}
	
	public void playBgMusic() {
		if (isMusic) {
			backgrounds[getBackgroundMusicIndex()].Play();
		}
	}
	
	private int getBackgroundMusicIndex() {
		// The track index wraps by stage: stage 4 with 3 tracks gives index 1.
		return Config.getCurrentStage() % backgrounds.Length;
	}
	
	public void pauseBgMusic() {
		if (backgrounds[getBackgroundMusicIndex()].isPlaying) {
			backgrounds[getBackgroundMusicIndex()].Pause();
		}
	}
	
	public void ClickPlay() {
		playTouch();
		Application.LoadLevel("Stage");
	}
	
	public void ClickFree() {
		playTouch();
		// The market screen stores "market" here, so FreeCoin can tell the two entry points apart.
		Config.fromSceneToFree = "title";
		Application.LoadLevel("FreeCoin");
	}
	
	public void ClickStore() {
		playTouch();
		Application.LoadLevel("Market");
	}
	
	public void playTouch() {
		if (isSound) {
			touchSound.Play();
		}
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
	
	public void ClickToggleSound() {
		Toggle toggleSoundCom = toggleSoundOb.GetComponent<Toggle>();
		
		toggleSound(toggleSoundCom.isOn);
		playTouch();
	}
	
	public void ClickToggleMusic() {
		Toggle toggleMusicCom = toggleMusicOb.GetComponent<Toggle>();
		
		toggleMusic(toggleMusicCom.isOn);
		playTouch();
	}
}
