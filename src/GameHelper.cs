/*
 * Static helpers that hide objects by moving them sideways off to x = -20 (enemies) or x = 20
 * (weapons), optionally deactivating them, then re-show them at a given spot, and shove the hero
 * left or an enemy right.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameHelper : MonoBehaviour
{
	public static void hideEnemy(GameObject go, bool setInActive = true)
	{
		go.transform.position = new Vector3 (-20, go.transform.position.y, go.transform.position.z);
		if (setInActive) {
			go.SetActive (false);
		}
	}

	public static void hideWeapon(GameObject go, bool setInActive = true)
	{
		go.transform.position = new Vector3 (20, go.transform.position.y, go.transform.position.z);
		if (setInActive) {
			go.SetActive (false);
		}
	}

	public static void showObject(GameObject go, Vector3 pos)
	{
		go.SetActive (true);
		go.transform.position = pos;
	}

	public static void pushHeroBack(GameObject go)
	{
		// While the weapon manager reports firing, the hero keeps its position.
		if (WeaponManager.instance.isFiring ()) {
			return;
		}

		Vector3 p_pos = go.transform.position;
		// Only x changes: the hero moves 1.5 units left, while an enemy moves 2 units right.
		go.transform.position = new Vector3 (p_pos.x-1.5f, p_pos.y, p_pos.z);
	}

	public static void pushEnemyBack(GameObject go)
	{
		Vector3 pos = go.transform.position;
		go.transform.position = new Vector3 (pos.x+2, pos.y, pos.z);
	}
}
