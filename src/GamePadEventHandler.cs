using UnityEngine;

/// <summary>
/// Play scene controls.
/// </summary>
public class GamePadEventHandler : MonoBehaviour {
	public static GamePadEventHandler instance = null;

	public SaveMePanel saveMePanel;

	void Awake () {
		if (instance == null) {
			instance = this;
		} else if(instance != this) {
			Destroy (gameObject);
		}
	}

	public void showSaveMePanel() {
		saveMePanel.showSaveMe();
	}
}
