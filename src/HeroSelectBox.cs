using UnityEngine;

/// <summary>
/// A hero in the market's hero grid. The chosen one shows its frame and is the character played.
/// </summary>
public class HeroSelectBox : MonoBehaviour {
	public int characterIndex;
	public GameObject selectedFrame;

	void Start () {
		if (characterIndex == Config.getCharacterIndex()) {
			selectedFrame.SetActive(true);
		} else {
			setNormal();
		}
	}

	public void updateUI() {
		MarketEventHandler.instance.resetHeroBox();
		selectedFrame.SetActive(true);
		Config.setCharacterIndex(characterIndex);
	}

	public void setNormal() {
		selectedFrame.SetActive(false);
	}
}
