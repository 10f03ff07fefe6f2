using UnityEngine;

/// <summary>
/// Fires the enemies' shots and brings in the stage's bosses in order. After the last boss falls
/// the stage is cleared.
/// </summary>
public class EnemyWeaponManager : MonoBehaviour {
	public static EnemyWeaponManager instance = null;

	public GameObject weapon1;
	public GameObject weapon2;
	public GameObject weapon3;

	// Boss prefabs in order
	public GameObject[] bosses;
	public float firstBossDelay = 2f;

	private int nextBossIndex;
	private int numOfBosses;

	void Awake () {
		if (instance == null) {
			instance = this;
		} else if(instance != this) {
			Destroy (gameObject);
		}
	}

	void Start () {
		Invoke("activateNextBoss", firstBossDelay);
	}

	public void fireWeapon1(Vector3 pos) {
		Instantiate(weapon1, pos, Quaternion.identity);
	}

	public void fireWeapon2(Vector3 pos) {
		Instantiate(weapon2, pos, Quaternion.identity);
	}

	public void fireWeapon3(Vector3 pos) {
		Instantiate(weapon3, pos, Quaternion.identity);
	}

	/// <summary>
	/// Called when a boss falls: it counts as beaten and the next one comes after the delay.
	/// </summary>
	public void scheduleActivateNextBoss(float delay) {
		numOfBosses++;
		Invoke("activateNextBoss", delay);
	}

	public int getNumOfBosses() {
		return numOfBosses;
	}

	private void activateNextBoss() {
		if(nextBossIndex < bosses.Length) {
			// Comes in from the right, in the middle lane
			Vector3 pos = new Vector3(Config.vBottomRight.x + 2f, Config.heroLinesY[1], 0f);
			GameObject boss = Instantiate(bosses[nextBossIndex], pos, Quaternion.identity);
			nextBossIndex++;
			boss.GetComponent<EnemyBoss>().startEnemy();
		} else {
			// Stage clear
			Config.setCurrentStageNext();
			GameManager.instance.endGame();
		}
	}
}
