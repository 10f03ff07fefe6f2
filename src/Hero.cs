using UnityEngine;

/// <summary>
/// The hero: shows its effects and takes the hits of enemy weapons.
/// </summary>
public class Hero : MonoBehaviour {
	public static Hero instance = null;

	public GameObject unlimitedPowerEffect;
	public GameObject unlimitedLifeEffect;
	public GameObject powerUpEffect;

	void Awake () {
		if (instance == null) {
			instance = this;
		} else if(instance != this) {
			Destroy (gameObject);
		}
	}

	public void destroyMe() {
		Destroy (gameObject);
	}

	public void startUnlimitedPowerEffect() {
		unlimitedPowerEffect.SetActive(true);
	}

	public void endUnlimitedPowerEffect() {
		unlimitedPowerEffect.SetActive(false);
	}

	public void startUnlimitedLifeEffect() {
		unlimitedLifeEffect.SetActive(true);
	}

	public void endUnlimitedLifeEffect() {
		unlimitedLifeEffect.SetActive(false);
	}

	public void showPowerUpEffect() {
		powerUpEffect.SetActive(true);
		CancelInvoke("hidePowerUpEffect");
		Invoke("hidePowerUpEffect", 1f);
	}

	private void hidePowerUpEffect() {
		powerUpEffect.SetActive(false);
	}

	private void OnTriggerEnter2D(Collider2D other) {
		EnemyWeapon weapon = other.gameObject.GetComponent<EnemyWeapon>();
		if(weapon != null) {
			PowerManager.instance.decreaseLife(weapon.power);
			GameHelper.pushHeroBack(gameObject);
			Destroy(other.gameObject);
		}
	}
}
