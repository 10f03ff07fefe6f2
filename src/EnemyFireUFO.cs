/*
 * Each auto-fire plays the sound and fires one weapon-1 shot from the UFO's own position.
 */
using UnityEngine;

/// <summary>
/// UFO専用
/// </summary>
public class EnemyFireUFO : EnemyFire {

	protected override void startAutoFire (){

		SoundManager.instance.playWeaponFire();
		
		EnemyWeaponManager.instance.fireWeapon1(transform.position);
	}
}
