/*
 * Forwards ShowAds to Advertisement.Show and publishes itself as instance in Awake.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsKontr : MonoBehaviour {
	public static UnityAdsKontr instance;

	void Awake() {
		instance = this;
	}

	public void ShowAds() {
		Advertisement.Show();
	}
}
