using UnityEngine;

/// <summary>
/// Enemy shot: flies left and is removed 1 unit past the left edge of the view. power is taken off
/// the hero's life on a hit.
/// </summary>
public class EnemyWeapon : Weapon {
	public int power = 10;

	// Update is called once per frame
	void Update () {
		if (Config.isPlayingGame ()) {
			transform.position -= moveSpeed * Config.platformRate;
			if (transform.position.x < Config.vBottomLeft.x - 1) {
				destroyMe ();
			}
		}
	}

	void destroyMe() {
		Destroy (gameObject);
	}
}
