using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in keeps static state.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game afresh at the Title scene, built as the example builds it.
/// </summary>
public abstract class GameTest {
	protected GameTest() {
		Scenes.start();
		Engine.frame();
	}

	protected static void load(string scene) {
		Application.LoadLevel(scene);
		Engine.frame();
	}

	// The play scene with the regular enemies removed and, unless wanted, no boss coming.
	protected static void play(bool bosses = false) {
		load("Stage");
		foreach(EnemyFire enemy in all<EnemyFire>()) Object.Destroy(enemy.gameObject);
		if(!bosses) EnemyWeaponManager.instance.CancelInvoke();
	}

	protected static T[] all<T>() where T : class {
		return Engine.sceneObjects.SelectMany(go => go.GetComponents<T>()).ToArray();
	}

	protected static T find<T>() where T : class {
		return all<T>().FirstOrDefault();
	}

	protected static int coins { get { return PlayerPrefs.GetInt("total_coin", 0); } }

	protected static bool isOn(GameObject toggle) {
		return toggle.GetComponent<Toggle>().isOn;
	}

	protected static float bar(Image image) {
		return image.transform.localScale.x;
	}
}
