/*
 * Stores RodzajAmmo and exposes itself through instance from Awake.
 */
using UnityEngine;

public class LewelSpawn : MonoBehaviour {
	public static LewelSpawn instance;
	public int RodzajAmmo;

	void Awake() {
		instance = this;
	}
}
