/*
 * Holds a public movement vector; the class has no behaviour of its own.
 */
using UnityEngine;

public class Weapon : MonoBehaviour {
	public Vector3 moveSpeed;
}
