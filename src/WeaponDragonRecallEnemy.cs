using UnityEngine;

/// <summary>
/// Enemy version turns to face left and is removed 15 units past the left edge.
/// </summary>
public class WeaponDragonRecallEnemy : EnemyWeapon {
	
	// Use this for initialization
	void Awake () {
		Quaternion angle = transform.rotation;
		// Setting yaw to 180 makes the sprite face left, matching the subtracted movement below.
		angle.eulerAngles = new Vector3 (0, 180, 0);
		transform.rotation = angle;
	}
	
	// Update is called once per frame
	void Update () {
		if (Config.isPlayingGame ()) {
			// Moves against moveSpeed, so the same positive speed values send it left.
			transform.position -= moveSpeed * Config.platformRate;
			if (transform.position.x < Config.vBottomLeft.x - 15) {
				destroyMe ();
			}
		}
	}

	void destroyMe() {
		Destroy (gameObject);
	}
}
