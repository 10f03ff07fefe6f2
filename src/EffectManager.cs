using UnityEngine;

/// <summary>
/// Shows explosions, each removed after a moment.
/// </summary>
public class EffectManager : MonoBehaviour {
	public static EffectManager instance = null;

	public GameObject bomp;

	void Awake () {
		if (instance == null) {
			instance = this;
		} else if(instance != this) {
			Destroy (gameObject);
		}
	}

	public void showBomp(Vector3 pos) {
		GameObject effect = Instantiate(bomp, pos, Quaternion.identity);
		Destroy(effect, 0.5f);
	}

	public void showManyBomp(Vector3 pos) {
		for(int i = 0; i < 5; i++) {
			showBomp(new Vector3(pos.x + Random.Range(-1f, 1f), pos.y + Random.Range(-1f, 1f), pos.z));
		}
	}
}
