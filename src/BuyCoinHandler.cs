/*
 * Returns to the Market scene whenever the Escape key is pressed.
 */
using UnityEngine;

public class BuyCoinHandler : MonoBehaviour {

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) Application.LoadLevel ("Market");
	}
}
