/*
 * Displays the stored "total_coin" value at start and offers a button that loads the AllSelection
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestCanvasHandler : MonoBehaviour {
	private int totalCoin;
	
	public Text infoTxt;
	
	// Use this for initialization
	void Start () {
		loadScoreFromRef();
		updateUI();
	}
	
	private void updateUI() {
		infoTxt.text = "Total coins: " + totalCoin.ToString();
	}
	
	public void saveTotalCoinToRef() {
		PlayerPrefs.SetInt ("total_coin", totalCoin);
	}
	
	public void loadScoreFromRef() {
		totalCoin = PlayerPrefs.GetInt ("total_coin", 0);
	}
	
	public void ClickShopNow() {
		Application.LoadLevel("AllSelection");
	}
}
