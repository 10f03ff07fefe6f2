/*
 * Fires one weapon-3 shot at once along with the sound, then four weapon-2 shots later, each at a
 * random height within one unit of the boss.
 */
using UnityEngine;

public class EnemyBoss3 : EnemyBoss {

	protected override void startAutoFire () {
		
		SoundManager.instance.playWeaponFire();

		float y = Random.Range(transform.position.y-1, transform.position.y+1);
		
		Vector3 v = new Vector3(transform.position.x, y,transform.position.z);
		
		EnemyWeaponManager.instance.fireWeapon3(v);

		for(int i =0; i < 4; i ++){
			// The 0.1 second lower bound means every weapon-2 shot comes after the immediate
			// weapon-3 shot.
			Invoke("fire",Random.Range(0.1f,0.5f));
		}
	}
	
	private void fire () {
		
		float y = Random.Range(transform.position.y-1, transform.position.y+1);
		
		Vector3 v = new Vector3(transform.position.x, y,transform.position.z);
		
		EnemyWeaponManager.instance.fireWeapon2(v);
	}
}
