/*
 * Holds the revive countdown as an int, reachable through instance after Awake.
 */
using UnityEngine;

public class Revive : MonoBehaviour {
	public static Revive instance;
	public int Time;

	void Awake() {
		instance = this;
	}
}
