/*
 * A boss whose fire tick lines it up with the hero's height and, 0.3 seconds later, fires four
 * shots at random delays up to half a second, while Start adds a recall spawn every five seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class EnemyBoss5 : EnemyBoss
{
	#region Public field

	public GameObject blackDragonRecall;
	#endregion



	#region Unity 's interface
	void Start() {
		// A base CancelInvoke from startEnemy or dieEnemy also stops this repeat.
		InvokeRepeating("fireDragonGhostRecall", 5f, 5f);
	}
	#endregion

	#region Public functions
	protected override void startAutoFire() {
		if(Hero.instance) {
			// Sound
			SoundManager.instance.playWeaponFire();

			Vector3 heroPos = Hero.instance.transform.position;
			// Only y follows the hero; the next startAutoFly tick replaces this target.
			targetPos = new Vector3(transform.position.x, heroPos.y, transform.position.z);
			Invoke("startFiringIntel", 0.3f);
		}
	}

	#endregion

	#region Private functions
	void startFiringIntel() {
		// Sound
		SoundManager.instance.playWeaponFire();

		int i;
		for(i=0; i<4; i++) {
			Invoke("fire", UnityEngine.Random.Range(0f, 0.5f));
		}
	}

	void fire() {
		float posY = UnityEngine.Random.Range(transform.position.y - 1f, transform.position.y + 1f);
		EnemyWeaponManager.instance.fireWeapon3(new Vector3(transform.position.x, posY, transform.position.z));
	}

	void fireDragonGhostRecall() {
		SoundManager.instance.playDragonRecall();
		Instantiate(blackDragonRecall, transform.position, Quaternion.identity);
	}
	#endregion
}
