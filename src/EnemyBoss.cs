/*
 * Drives a boss enemy that drifts toward a random spot near the right edge on one of three hero
 * lines, fires on a timer that subclasses fill in, and loses life when a weapon-tagged collider
 * touches it. startEnemy arms both repeating timers and reports full life to PowerManager, and
 * each hit reports the fraction left. Death cancels the timers, schedules the next boss after one
 * second, pays coins and destroys the object.
 */
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;

public class EnemyBoss : MonoBehaviour {

	#region Public field

	public float speed = 10f;

	public float timeChangePos = 4f;
	public float timeFire = 3f;

	public int life = 100;
	public int coinReward = 30;

	#endregion

	#region Private field

	protected Vector3 targetPos;

	protected int currentLife;
	#endregion



	#region Unity 's interface

	#endregion



	#region Public functions

	/// <summary>
	/// removeEnemy also comes here, so coins are paid whenever the game is in play, not only on a
	/// killing hit.
	/// </summary>
	public virtual void dieEnemy() {
		CancelInvoke();
		resetLife();

		// Start enemy
		EnemyWeaponManager.instance.scheduleActivateNextBoss(1f);

		if(Config.isPlayingGame())
			GameManager.instance.rewardCoin(coinReward);

		EffectManager.instance.showManyBomp(transform.position);

		Destroy(gameObject);
	}

	public void startEnemy() {
		CancelInvoke();

		gameObject.SetActive(true);
		GameHelper.hideWeapon(gameObject, false);
		startAutoFly();

		resetLife();

		InvokeRepeating("startAutoFly", timeChangePos, timeChangePos);
		InvokeRepeating("startAutoFire", timeFire, timeFire);

		// Send life to power manager, for boss weapon
		PowerManager.instance.setBossLife(1f);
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
		float posX = UnityEngine.Random.Range(Config.vBottomRight.x - 3f, Config.vBottomRight.x);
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
		// Only tags longer than seven characters that begin with "weapon" count; a tag of that
		// shape that getPowerByTag does not list yields power 0.
		if(tag.Length > 7 && tag.Substring(0, 6) == "weapon") {
			int power = WeaponManager.instance.getPowerByTag(other.gameObject.tag);

			EffectManager.instance.showBomp(transform.position);
			SoundManager.instance.playWeaponBomp();

			// Example with life 100 and power 30: hits leave 70, 40 and 10, and the fourth hit
			// kills. On a killing hit the weapon object is neither destroyed nor ended.
			if(currentLife <= power) {
				dieEnemy();

				// Send life to power manager, for boss weapon
				PowerManager.instance.setBossLife(0f);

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

				// Send life to power manager, for boss weapon
				PowerManager.instance.setBossLife((float)currentLife/(float)life);
			}
		}
	}
	#endregion
}
