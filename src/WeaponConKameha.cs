/*
 * Each frame during play, moves the projectile by moveSpeed times Config.platformRate and destroys
 * it once x passes Config.vBottomRight.x plus one.
 */
using UnityEngine;

public class WeaponConKameha : Weapon {

	// Update is called once per frame
	void Update () {
		if (Config.isPlayingGame ()) {
			transform.position += moveSpeed * Config.platformRate;
			if (transform.position.x > Config.vBottomRight.x + 1) {
				destroyMe ();
			}
		}
	}

	void destroyMe() {
		Destroy (gameObject);
	}
}
