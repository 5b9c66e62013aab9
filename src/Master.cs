/*
 * Holds the player transform and the windows; ZamknijOkna deactivates each entry of Okna.
 */
using UnityEngine;

public class Master : MonoBehaviour {
	public static Master instance;
	public Transform Player;
	public GameObject[] Okna;

	void Awake() {
		instance = this;
	}

	public void ZamknijOkna() {
		for (int a = 0; a < Okna.Length; a++) {
			Okna[a].SetActive(false);
		}
	}
}
