/*
 * Offers a revive when a run ends: spending saved coins, default 500, or watching a rewarded video
 * resumes the game, while closing ends it. Showing the save view reloads the coin total from
 * PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SaveMePanel : MonoBehaviour
{
	public GameObject savePanel;
	public GameObject messagePanel;
	public Text messageTxt;
	/// <summary>
	/// Cached coin total; loadRef fills it and saveCoinToRef writes it back.
	/// </summary>
	int totalCoin;
	
	// Use this for initialization
	void Start ()
	{
		showSaveMe ();
	}
	
	public void ClickCloseMessage ()
	{
		showSaveMe ();
		CancelInvoke ("checkAndShowVideo");
	}
	
	public void ClickWatchVideo ()
	{
		showMessageBox ("Loading video...");
		// Polls every second, first after one second, until a video is ready.
		InvokeRepeating ("checkAndShowVideo", 1, 1);
	}
	
	public void checkAndShowVideo ()
	{
		if (AdsManager.isVideoReady ()) {
			CancelInvoke ("checkAndShowVideo");
			
			AdsManager.showRewardedVideo ();
			
			// The revive runs one second after the video is shown.
			Invoke ("processSaveMe", 1);
		}
	}
	
	public void ClickCloseSaveMe ()
	{
		gameObject.SetActive (false);
		
		// End game
		GameManager.instance.endGame ();
		SoundManager.instance.playDie ();
		AdsManager.showAds ();
	}
	
	public void ClickSaveMeByCoin (int coinVal = 500)
	{
		// With 300 coins the 500 cost shows the message; with 800, 300 remain and are saved.
		if (coinVal > totalCoin) {
			// Not enough coin
			showMessageBox ("Not enough coin!");
		} else {
			// Save me!
			totalCoin -= coinVal;
			saveCoinToRef ();
			
			processSaveMe ();
		}
	}
	
	public void saveCoinToRef ()
	{
		// Save total coin
		PlayerPrefs.SetInt ("total_coin", totalCoin);
	}
	
	public void loadRef ()
	{
		totalCoin = PlayerPrefs.GetInt ("total_coin", 0);
	}

	public void showSaveMe ()
	{
		loadRef ();
		
		gameObject.SetActive (true);
		
		messagePanel.SetActive (false);
		savePanel.SetActive (true);
	}
	
	public void showMessageBox (string messageString = "")
	{
		messageTxt.text = messageString;
		
		savePanel.SetActive (false);
		messagePanel.SetActive (true);
	}
	
	public void processSaveMe ()
	{
		gameObject.SetActive (false);
		
		// Save me
		GameManager.instance.saveMe ();
		
		// Set start game
		Config.setStartGame ();
	}
}
