/*
 * While the game plays, moves the shot each frame by moveSpeed times platformRate, and destroys it
 * once it is more than five units past the right screen edge.
 */
using UnityEngine;

public class WeaponMonkeyRecall : Weapon {

	private void Update () {

		if(Config.isPlayingGame()){
			
			//移動
			transform.position += moveSpeed * Config.platformRate;
			
			//画面右外なら削除
			if(transform.position.x > Config.vBottomRight.x+5 ) destroyMe();
		}
	}

	private void destroyMe () {
		Destroy (this.gameObject);
	}
}
