/*
 * Drives a regular enemy that respawns. Start picks a first target and arms repeating move and
 * fire timers, and the enemy drifts toward a random point between x = 3 and the right edge on one
 * of three hero lines. Hits from weapon-tagged colliders lower its life. When a hit's power
 * reaches its remaining life, it is deactivated, its life is refilled and startEnemyAgain is
 * scheduled for ten seconds later, with no coin reward or boss-life report.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class EnemyFire : MonoBehaviour {

	#region Public field

	public float speed = 7f;

	protected float timeChangePos = 3f;
	protected float timeFire = 4f;

	public int life = 30;
	#endregion

	#region Private field

	private Vector3 targetPos;

	protected int currentLife;
	#endregion



	#region Unity 's interface
	private void Start() {
		GameHelper.hideWeapon(gameObject, false);
		startAutoFly();
		resetLife();

		InvokeRepeating("startAutoFly", timeChangePos, timeChangePos);
		InvokeRepeating("startAutoFire", timeFire, timeFire);
	}
	#endregion



	#region Public functions

	public virtual void dieEnemy() {
		// Life is refilled here rather than in startEnemyAgain, so the restart depends on this
		// reset.
		gameObject.SetActive(false);
		CancelInvoke();
		resetLife();

		// 10s create new enemy
		Invoke("startEnemyAgain", 10f);
	}

	public void startEnemyAgain() {
		gameObject.SetActive(true);
		GameHelper.hideWeapon(gameObject, false);
		startAutoFly();

		InvokeRepeating("startAutoFly", timeChangePos, timeChangePos);
		InvokeRepeating("startAutoFire", timeFire, timeFire);
	}

	public void removeEnemy() {
		dieEnemy();
	}

	public void resetLife() {
		currentLife = life;
	}
	#endregion



	#region Private functions

	private void startAutoFly() {
		int lineIndex = UnityEngine.Random.Range(0, 3);
		float posX = UnityEngine.Random.Range(3f, Config.vBottomRight.x);
		float posY = Config.heroLinesY[lineIndex];

		targetPos = new Vector3(posX, posY, transform.position.z);
	}

	// Override in child class
	protected virtual void startAutoFire() {
	}

	private void Update() {
		if(Config.isPlayingGame()) {
			float step = speed * Time.deltaTime;
			transform.position = Vector3.MoveTowards(transform.position, targetPos, step);
		}
	}

	private void OnTriggerEnter2D(Collider2D other) {
		string tag = other.gameObject.tag;
		if(tag.Length > 7 && tag.Substring(0, 6) == "weapon") {
			// Hits count only while the weapon is at or left of the bottom-right x; a weapon past
			// that x passes through with no effect.
			if(other.gameObject.transform.position.x <= Config.vBottomRight.x) {
				int power = WeaponManager.instance.getPowerByTag(other.gameObject.tag);

				EffectManager.instance.showBomp(transform.position);
				SoundManager.instance.playWeaponBomp();

				// On a killing hit the weapon object is left as it is.
				if(currentLife <= power) {
					dieEnemy();
				} else {
					// Neu la vu khi kamehameha thi ko destroy weapon
					if(tag == "weapon_kamehameha") {
						WeaponManager.instance.fireKamehamehaEnd();
					} else {
						Destroy(other.gameObject);
					}

					currentLife -= power;

					// Push back
					GameHelper.pushEnemyBack(gameObject);
				}
			}
		}
	}
	#endregion
}
