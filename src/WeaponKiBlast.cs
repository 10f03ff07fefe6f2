/*
 * Moves the projectile each frame during play, scaled by Config.platformRate, and destroys it one
 * unit beyond Config.vBottomRight.x.
 */
using UnityEngine;

public class WeaponKiBlast : Weapon {
	
	// Update is called once per frame
	void Update () {
		if (Config.isPlayingGame ()) {
			// When no game is playing, the projectile neither moves nor gets destroyed.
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
