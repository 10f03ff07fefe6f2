/*
 * Shows a one-time offer panel for another app and grants 1000 coins once its store page is
 * opened. The panel appears only while the "is_install_megachick" flag is not 1. ClickInstall sets
 * that flag, opens a store address chosen by platform, and schedules the grant. The grant adds to
 * the stored coin total and disables the install button.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialOfferBox : MonoBehaviour {
	public Text coinTxt;
	public AudioSource touchSound;
	public AudioSource refillSound;
	public Button installBtn;
	public Button closeBtn;
	public Text infoTxt;
	
	private string androidURL = "market://details?id=com.peltalor.megachick";
	private string iosURL = "";
	private string otherURL = "https://play.google.com/store/apps/details?id=com.peltalor.megachick";
	
	private bool isSound = true;
	
	private bool isNeedToShow() {
		int isInstall = PlayerPrefs.GetInt("is_install_megachick", 0);
		
		// Only the exact value 1 suppresses the panel; a missing key reads as 0.
		if (isInstall == 1) {
			return false;
		}
		else {
			return true;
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
	}
	
	private void playButtonTouch() {
		if (isSound) {
			touchSound.Play();
		}
	}
	
	private void playPowerRefill() {
		if (isSound) {
			refillSound.Play();
		}
	}
	
	public void show() {
		if (isNeedToShow()) {
			gameObject.SetActive(true);
			playButtonTouch();
		}
	}
	
	public void ClickInstall() {
		// The flag is stored before the link opens, so the offer stays hidden on later calls even
		// if no store page appears.
		PlayerPrefs.SetInt("is_install_megachick", 1);
		
		if (Config.isAndroid()) {
			Application.OpenURL(androidURL);
		}
		else if (Config.isIOS()) {
			Application.OpenURL(iosURL);
		}
		else {
			Application.OpenURL(otherURL);
		}
		
		// The coins are granted 0.5 s after the store link is opened; a second tap before then
		// replaces the pending grant.
		CancelInvoke("showGot1000coins");
		Invoke("showGot1000coins", 0.5f);
	}
	
	private void showGot1000coins() {
		infoTxt.text = "YOU GOT 1000 COINS!";
		
		// Reads the stored total fresh rather than a cached value, so coins saved elsewhere are
		// kept.
		int totalCoin = PlayerPrefs.GetInt ("total_coin", 0);
		totalCoin += 1000;
		
		PlayerPrefs.SetInt ("total_coin", totalCoin);
		
		coinTxt.text = totalCoin.ToString ("### ### ###");
		
		playPowerRefill();
		
		// Disabling the button blocks another tap from scheduling a second grant.
		installBtn.interactable = false;
	}
	
	public void ClickClose() {
		playButtonTouch();
		gameObject.SetActive(false);
	}
	
}
