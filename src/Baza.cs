/*
 * Holds the left and right ledge points, reachable through instance once Awake has run.
 */
using UnityEngine;

public class Baza : MonoBehaviour {
	public static Baza instance;
	public Transform[] MalaCelL;
	public Transform[] MalaCelR;

	void Awake() {
		instance = this;
	}
}
