/*
 * Plays one fire sound, then fires four weapon-2 shots, each after its own random delay of 0 to
 * 0.5 seconds.
 */
using UnityEngine;

public class EnemyBoss4 : EnemyBoss {

	protected override void startAutoFire (){

		SoundManager.instance.playWeaponFire();
		
		for(int i =0; i < 4; i ++){
			Invoke("fire",Random.Range(0,0.5f));
		}
	}
	
	private void fire () {
		
		// Each shot's height is picked within one unit above or below the boss.
		float y = Random.Range(transform.position.y-1, transform.position.y+1);
		
		Vector3 v = new Vector3(transform.position.x, y,transform.position.z);
		
		EnemyWeaponManager.instance.fireWeapon2(v);
	}		
}
