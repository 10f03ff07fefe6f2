/*
 * A boss that fires six-shot bursts after lining up with the hero's height, and spawns a recall
 * effect twice in each two-second cycle.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class EnemyBoss9 : EnemyBoss
{
	#region Public field

	public GameObject blackDragonRecall;
	#endregion



	#region Unity 's interface
	void Start() {
		InvokeRepeating("fireDragonGhostRecall", 2f, 2f);
		// Starts half a second after the first repeat with the same period, so recalls come at 2,
		// 2.5, 4 and 4.5 seconds onward.
		InvokeRepeating("fireDragonGhostRecall", 2.5f, 2f);
	}
	#endregion

	#region Public functions
	protected override void startAutoFire() {
		if(Hero.instance) {
			// Sound
			SoundManager.instance.playWeaponFire();

			Vector3 heroPos = Hero.instance.transform.position;
			targetPos = new Vector3(transform.position.x, heroPos.y, transform.position.z);
			// The burst starts 0.3 seconds after the retarget, while the boss is still moving
			// toward the hero's height at its speed.
			Invoke("startFiringIntel", 0.3f);
		}
	}

	#endregion

	#region Private functions
	void startFiringIntel() {
		// Sound
		SoundManager.instance.playWeaponFire();

		int i;
		for(i=0; i<6; i++) {
			Invoke("fire", UnityEngine.Random.Range(0f, 0.7f));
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
