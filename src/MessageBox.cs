/*
 * Shows a single reusable dialog that displays one info string with a chosen set of buttons. Each
 * show method activates the box, hides every button through hideAllButton, sets the text, and
 * turns on only the buttons that variant needs. ClickOK just deactivates it, which is how other
 * screens close the box.
 */
using UnityEngine;
using UnityEngine.UI;

public class MessageBox : MonoBehaviour {
	public static MessageBox instance = null;

	public Button yesBtn;
	public Button noBtn;
	public Button okBtn;
	public Button rateBtn;
	
	public Text yesTxt;
    public Text noTxt;
	public Text okTxt;
	public Text infoTxt;
	
	void Awake () {
		if (instance == null) {
          instance = this;
      	}else if(instance != this) {
          Destroy (gameObject);
      	}
	}
	
	void Start () {
		// The show call activates the box and the next line hides it, so the box is initialised
		// but stays hidden until its first real use.
		showInfoBox("Init message box...", "OK");
		gameObject.SetActive(false);
	}
	
	private void hideAllButton() {
		yesBtn.gameObject.SetActive(false);
		noBtn.gameObject.SetActive(false);
		okBtn.gameObject.SetActive(false);
		
		if (rateBtn != null) {
			rateBtn.gameObject.SetActive(false);
		}
	}
	
	public void showInfoBox(string infoString, string okString = "OK") {
		gameObject.SetActive(true);
		hideAllButton();
		
		infoTxt.text = infoString;
		
		okBtn.gameObject.SetActive(true);
		okTxt.text = okString;
	}
	
	public void showRateUsBox(string infoString) {
		gameObject.SetActive(true);
		hideAllButton();
		
		infoTxt.text = infoString;
		
		rateBtn.gameObject.SetActive(true);
		noBtn.gameObject.SetActive(true);
	}
	
	public void showBoxNotEnoughCoin(string infoString) {
		gameObject.SetActive(true);
		hideAllButton();
		
		infoTxt.text = infoString;
		
		noBtn.gameObject.SetActive(true);
		yesBtn.gameObject.SetActive(true);
	}
	
	public void ClickOK() {
		gameObject.SetActive(false);
	}
	
	public void ClickBuyCoin() {
		Application.LoadLevel("BuyCoin");
	}
}
