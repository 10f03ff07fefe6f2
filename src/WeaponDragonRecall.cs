/*
 * Each frame during play, moves the projectile by moveSpeed times Config.platformRate and destroys
 * it once x passes Config.vBottomRight.x plus 15.
 */
using UnityEngine;

public class WeaponDragonRecall : Weapon {
	
	// Update is called once per frame
	void Update () {
		if (Config.isPlayingGame ()) {
			transform.position += moveSpeed * Config.platformRate;
			if (transform.position.x > Config.vBottomRight.x + 15) {
				destroyMe ();
			}
		}
	}

	void destroyMe() {
		Destroy (gameObject);
	}
}
