/*
 * Holds the hero's weapon prefabs and power values as a scene singleton, spawns each weapon at or
 * beside the hero, and maps a weapon tag to its damage for the enemies' hit handlers. Most fire
 * methods instantiate a prefab, some with a timed Destroy, and the continuous variants scatter
 * several delayed spawns. The Kamehameha instead reuses three scene objects, shown and hidden by a
 * timed start and end sequence that also drives the isFiring flag. Several power getters apply
 * multipliers or bonuses that getPowerByTag does not.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponManager : MonoBehaviour {

	#region Public field

	/// <summary>
	/// Set in Awake by the first instance; any later copy destroys its own GameObject.
	/// </summary>
	public static WeaponManager instance = null;

	// Ki blast
	public GameObject weaponKiBlast;
	public int weaponKiBlastPower;

	// Continuous Kamehameha
	public GameObject weaponConKameha;
	public int weaponConKamehaPower;

	// Kamehameha
	public GameObject weaponKamehamehaStart;
	public GameObject weaponKamehamehaBomp;
	public GameObject weaponKamehamehaLine;
	public int weaponKamehamehaPower;

	// Finalflash
	public GameObject weaponFinalFlashBomp;
	public int weaponFinalFlashPower;

	// Gogeta
	public GameObject weaponGogetaKameha;
	public int weaponGogetaKamehaPower;

	// Gohan
	public GameObject weaponGohanKameha;
	public int weaponGohanKamehaPower;

	// DragonRecall
	public GameObject weaponDragonRecall;
	public int weaponDragonRecallPower;


	// DragonGoldenBlast
	public GameObject weaponDragonGolden;
	public int weaponDragonGoldenPower;

	// MonkeyRecall
	public GameObject weaponMonkeyRecall;
	public int weaponMonkeyRecallPower;

	// Trunk sword
	public GameObject weaponTrunkSword;
	public int weaponTrunkSwordPower;

	// Cyber sword
	public GameObject weaponCyberSword;
	public int weaponCyberSwordPower;

	// Con sword
	public GameObject weaponConSword;
	public int weaponConSwordPower;

	// Broly Ki blast
	public GameObject weaponBrolyKiBlast;
	public int weaponBrolyKiBlastPower;

	// Big Ki blast
	public GameObject weaponBigKi;
	public int weaponBigKiPower;

	// Cyber Ki blast
	public GameObject weaponCyberBigKi;
	public int weaponCyberBigKiPower;

	// Con Ki blast
	public GameObject weaponConBigKi;
	public int weaponConBigKiPower;
	#endregion

	#region Private field

	/// <summary>
	/// Cached from GameManager in Start. Methods that check it do nothing before Start or while it
	/// is null, while others check Hero.instance instead.
	/// </summary>
	private GameObject hero;

	/// <summary>
	/// True only between fireKamehameha and the next fireKamehamehaEnd; no other weapon sets it.
	/// </summary>
	private bool isWeaponFiring;
	/// <summary>
	/// Number of delayed spawns used by all three continuous fire methods.
	/// </summary>
	private int weaponConKamehaNum = 7;
	#endregion



	#region Unity functions
	void Awake() {
		if(instance == null) {
			instance = this;
		} else if(instance != this) {
			Destroy(gameObject);
		}
	}

	/// <summary>
	/// Hides the reused Kamehameha parts, so none of them shows until fireKamehameha places it.
	/// </summary>
	void Start () {
		weaponKamehamehaStart.SetActive(false);
		weaponKamehamehaBomp.SetActive(false);
		weaponKamehamehaLine.SetActive(false);

		// Hero
		hero = GameManager.instance.getHeroGameObject();
	}
	#endregion

	#region Public functions

	// For power up getter
	public bool isFiring() {
		return isWeaponFiring;
	}

	public int getKiBlastPower() { return weaponKiBlastPower; }

	//==== CONTINUOUS KAMEHAMEHA ====

	public int getConKamehamehaPower() {
		// This is a getter value, not per-hit damage: with a field of 10 it returns 40, while
		// getPowerByTag("weapon_conkameha") returns 10.
		return weaponConKamehaPower * 4;
	}

	public int getConSwordPower() {
		return weaponConSwordPower * 4;
	}

	public int getCyberSwordPower() {
		return weaponCyberSwordPower;
	}

	public int getTrunkSwordPower() {
		return weaponTrunkSwordPower;
	}

	public void fireTrunkSword() {
		if(hero != null) {
			Vector3 pos = hero.transform.position;

			Hero.instance.showPowerUpEffect();

			// Sound
			SoundManager.instance.playDragonRecall();

			// Hide weapon
			GameObject weapon = Instantiate(weaponTrunkSword, pos, Quaternion.identity);
			Destroy(weapon, 2.5f);
		}
	}

	public void fireCyberSword() {
		if(Hero.instance != null)
			Instantiate(weaponCyberSword,
				Hero.instance.transform.position, Quaternion.identity);
	}

	/// <summary>
	/// Schedules seven calls to fireConSwordStart at random delays up to half a second; each Invoke
	/// is separate, so all seven run.
	/// </summary>
	public void fireContinuousSword() {
		int i;
		float timeDelay;
		for(i=0; i<weaponConKamehaNum; i++) {
			timeDelay = UnityEngine.Random.Range(0f, 0.5f);
			Invoke("fireConSwordStart", timeDelay);
		}
	}

	public void fireConSwordStart() {
		if(hero != null) {
			Vector3 pos;
			// Each sword starts up to one unit ahead of the hero and up to one unit above or below
			// it, at z = -2, using the hero's position when that spawn runs.
			float startX = UnityEngine.Random.Range(hero.transform.position.x,
				hero.transform.position.x + 1f);
			float startY = UnityEngine.Random.Range(hero.transform.position.y - 1f,
				hero.transform.position.y + 1f);

			pos = new Vector3(startX, startY, -2f);
			Instantiate(weaponConSword, pos, Quaternion.identity);

			// Sound
			SoundManager.instance.playWeaponFire();
		}
	}

	//==== CONTINUOUS BIGKI ====

	public int getConBigKiPower() {
		// Three times the field; the per-hit damage from getPowerByTag is the field alone.
		return weaponConBigKiPower * 3;
	}

	//==== CYBER BIGKI ====

	public int getCyberBigKiPower() {
		return weaponCyberBigKiPower;
	}

	public int getBigKiPower() {
		return weaponBigKiPower;
	}

	public int getBrolyKiBlastPower() {
		return weaponBrolyKiBlastPower;
	}

	public void fireCyberBigKi() {
		if(Hero.instance != null)
			Instantiate(weaponCyberBigKi, Hero.instance.transform.position,  Quaternion.identity);
	}

	public void fireBigKi() {
		if(hero != null) {
			Vector3 pos = hero.transform.position;

			// Hero showPowerUpEffect
			Hero.instance.showPowerUpEffect();

			// Sound
			SoundManager.instance.playDragonRecall();

			// Hide weapon
			GameObject weapon = Instantiate(weaponBigKi, pos, Quaternion.identity);
			// The big Ki blast lives six seconds, longer than the 2.5 and 3.5 second lifetimes of
			// the other timed weapons here.
			Destroy(weapon, 6f);
		}
	}

	public void fireBrolyKiBlast() {
		if(hero != null) {
			// Spawns 0.2 units ahead of the hero at z = -1, as fireKiBlast does.
			float posX = hero.transform.position.x + 0.2f;
			Vector3 pos = new Vector3(posX, hero.transform.position.y, -1f);

			Instantiate(weaponBrolyKiBlast, pos, Quaternion.identity);
		}
	}

	public void fireContinuousBigKi() {
		int i;
		float timeDelay;
		for(i=0; i<weaponConKamehaNum; i++) {
			timeDelay = UnityEngine.Random.Range(0f, 0.5f);
			Invoke("fireConBigKiStart", timeDelay);
		}
	}

	public void fireConBigKiStart() {
		if(hero != null) {
			Vector3 pos;
			float startX = UnityEngine.Random.Range(hero.transform.position.x,
				hero.transform.position.x + 1f);
			float startY = UnityEngine.Random.Range(hero.transform.position.y - 1f,
				hero.transform.position.y + 1f);

			pos = new Vector3(startX, startY, -2f);
			Instantiate(weaponConBigKi, pos, Quaternion.identity);

			// Sound
			SoundManager.instance.playWeaponFire();
		}
	}


	//==== KAMEHAMEHA ====

	public int getKamehamehaPower() {
		return weaponKamehamehaPower;
	}

	public int getFinalflashPower() {
		return weaponFinalFlashPower;
	}

	public int getGogetaKamehaPower() {
		return weaponGogetaKamehaPower;
	}

	public int getGohanKamehaPower() {
		return weaponGohanKamehaPower;
	}

	public int getDragonRecallPower() {
		// Flat bonuses of +50 for recall, +60 for golden and +50 for monkey are added only in
		// these getters, not in getPowerByTag.
		return weaponDragonRecallPower + 50;
	}

	public int getDragonGoldenPower() {
		return weaponDragonGoldenPower + 60;
	}

	public int getMonkeyRecallPower() {
		return weaponMonkeyRecallPower + 50;
	}

	// HERO
	public void fireKamehameha() {
		// Calling fireKamehamehaEnd first cancels any pending start or end call and hides all
		// parts, so firing again restarts the full sequence instead of stacking timers.
		if(hero != null) {
			// Reset kamehameha
			fireKamehamehaEnd();

			isWeaponFiring = true;

			// Reset line
			weaponKamehamehaLine.transform.localScale = new Vector3(1f, weaponKamehamehaLine.transform.localScale.y, 1f);
			Vector3 heroPos = hero.transform.position;

			// The start x is stored in shared Config, so fireKamehamehaStart places the beam where
			// the charge began even if the hero has moved; the y is read again at that point.
			Config.heroStartX = heroPos.x;

			// Start
			Vector3 posStart = new Vector3(Config.heroStartX + 1.2f, heroPos.y, -3f);   // z = -3 -> behind every thing
			GameHelper.showObject(weaponKamehamehaStart, posStart);
			// Timeline: the charge effect shows from 0 s, the beam line and blast appear at 1.2 s,
			// and all parts hide at 3.2 s, so the beam shows for two seconds unless it is cut
			// short.
			weaponKamehamehaStart.GetComponent<Animation>().Play();

			// Sound
			SoundManager.instance.playKamehameha();

			// Play display start
			Invoke("fireKamehamehaStart", 1.2f);

			// Stop kamehameha after delay
			Invoke("fireKamehamehaEnd", 3.2f);
		}
	}

	// Kamehameha start
	void fireKamehamehaStart() {
		if(hero != null) {
			Vector3 heroPos = hero.transform.position;

			// The line begins 1.2 units and the blast 2.2 units ahead of the stored start x, at
			// the hero's current y.
			Vector3 posLine = new Vector3(Config.heroStartX + 1.2f, heroPos.y, -1f);
			GameHelper.showObject(weaponKamehamehaLine, posLine);

			Vector3 posBomp = new Vector3(Config.heroStartX + 2.2f, heroPos.y, -2f);
			GameHelper.showObject(weaponKamehamehaBomp, posBomp);
		}
	}

	// '<-- This function stop display
	public void fireKamehamehaEnd() {
		// Cancel invoke in case
		CancelInvoke("fireKamehamehaStart");
		CancelInvoke("fireKamehamehaEnd");

		// Enemies call this on a non-lethal Kamehameha hit, which ends the beam early and clears
		// isFiring.
		isWeaponFiring = false;

		weaponKamehamehaStart.SetActive(false);
		weaponKamehamehaBomp.SetActive(false);
		weaponKamehamehaLine.SetActive(false);
	}

	public void fireFinalflash() {
		if(hero != null) {
			Vector3 pos = hero.transform.position;

			// Hero showPowerUpEffect
			Hero.instance.showPowerUpEffect();

			// Sound
			SoundManager.instance.playDragonRecall();

			// Hide weapon
			GameObject weapon = Instantiate(weaponFinalFlashBomp, pos, Quaternion.identity);
			Destroy(weapon, 2.5f);
		}
	}

	public void fireGogetaKameha() {
		if(hero != null) {
			Vector3 pos = hero.transform.position;

			// Hero showPowerUpEffect
			Hero.instance.showPowerUpEffect();

			// Sound
			SoundManager.instance.playDragonRecall();

			// Hide weapon
			GameObject weapon = Instantiate(weaponGogetaKameha, pos, Quaternion.identity);
			Destroy(weapon, 3.5f);
		}
	}

	public void fireGohanKameha() {
		if(hero != null) {
			Vector3 pos = hero.transform.position;

			// Hero showPowerUpEffect
			Hero.instance.showPowerUpEffect();

			// Sound
			SoundManager.instance.playDragonRecall();

			// Hide weapon
			GameObject weapon = Instantiate(weaponGohanKameha, pos, Quaternion.identity);
			Destroy(weapon, 3.5f);

		}
	}

	public void fireDragonRecall() {
		if(Hero.instance != null)
			Instantiate(weaponDragonRecall, Hero.instance.transform.position, Quaternion.identity);
	}

	public void fireDragonGolden() {
		if(Hero.instance != null)
			Instantiate(weaponDragonGolden, Hero.instance.transform.position, Quaternion.identity);
	}

	public void fireMonkeyRecall() {
		if(Hero.instance != null) {
			Vector3 heroPos = Hero.instance.transform.position;
			// Spawns two units behind the hero on the x axis, at the hero's height and depth.
			Vector3 pos = new Vector3(heroPos.x - 2f, heroPos.y, heroPos.z);
			Instantiate(weaponMonkeyRecall, pos, Quaternion.identity);
		}
	}

	public void fireKiBlast() {
		if(hero != null) {
			float posX = hero.transform.position.x + 0.2f;
			Vector3 pos = new Vector3(posX, hero.transform.position.y, -1f);

			Instantiate(weaponKiBlast, pos, Quaternion.identity);
		}
	}

	// Utility
	public int getPowerByTag(string weaponTag) {
		// Stays 0 for any tag not listed, so an unlisted weapon tag still sets off an enemy's hit
		// effects but removes no life.
		int power = 0;
		switch(weaponTag) {
			case "weapon_kiblast":
				power = weaponKiBlastPower;
				break;
			case "weapon_conkameha":
				power = weaponConKamehaPower;
				break;
			case "weapon_kamehameha":
				power = weaponKamehamehaPower;
				break;
			case "weapon_finalflash":
				power = weaponFinalFlashPower;
				break;
			case "weapon_gogetakameha":
				power = weaponGogetaKamehaPower;
				break;
			case "weapon_gohankameha":
				power = weaponGohanKamehaPower;
				break;
			case "weapon_dragonrecall":
				power = weaponDragonRecallPower;
				break;
			case "weapon_monkeyrecall":
				power = weaponMonkeyRecallPower;
				break;
			case "weapon_dragongolden":
				power = weaponDragonGoldenPower;
				break;
			case "weapon_consword":
				power = weaponConSwordPower;
				break;
			// The tag "weapon_sword" maps to the trunk sword power.
			case "weapon_sword":
				power = weaponTrunkSwordPower;
				break;
			case "weapon_cybersword":
				power = weaponCyberSwordPower;
				break;
			case "weapon_brolykiblast":
				power = weaponBrolyKiBlastPower;
				break;
			case "weapon_conbigki":
				power = weaponConBigKiPower;
				break;
			case "weapon_bigki":
				power = weaponBigKiPower;
				break;
			case "weapon_cyberbigki":
				power = weaponCyberBigKiPower;
				break;
		}
		return power;
	}

	/// <summary>
	/// Same scatter as fireContinuousSword, using the Kamehameha bolt prefab.
	/// </summary>
	public void fireContinuousKamehameha() {
		int i;
		float timeDelay;
		for(i=0; i<weaponConKamehaNum; i++) {
			timeDelay = UnityEngine.Random.Range(0f, 0.5f);
			Invoke("fireConKamehamehaStart", timeDelay);
		}
	}

	public void fireConKamehamehaStart() {
		if(hero != null) {
			Vector3 pos;
			float startX = UnityEngine.Random.Range(hero.transform.position.x,
				hero.transform.position.x + 1f);
			float startY = UnityEngine.Random.Range(hero.transform.position.y - 1f,
				hero.transform.position.y + 1f);

			pos = new Vector3(startX, startY, -2f);
			Instantiate(weaponConKameha, pos, Quaternion.identity);

			// Sound
			SoundManager.instance.playWeaponFire();
		}
	}
	#endregion



	#region Private functions

	/// <summary>
	/// Steps an index forward with wraparound: with total 3, 0 goes to 1, 1 to 2 and 2 to 0. Any
	/// index at or past total - 1, and any non-negative index when total is 0 or 1, gives 0.
	/// </summary>
	private int _getNextIndex(int currentIndex, int total) {
		int newIndex = 0;
		if(currentIndex < total - 1) {
			newIndex = currentIndex + 1;
		} else {
			newIndex = 0;
		}

		return newIndex;
	}
	#endregion
}
