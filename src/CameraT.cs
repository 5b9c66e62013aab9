using UnityEngine;

public class CameraT : MonoBehaviour {
	public static CameraT instance;
	public float Przyblizenie = 15;

	Vector3 Spoczynek;
	float Sila;
	float KoniecShake;

	void Awake() {
		instance = this;
	}

	void Start() {
		Spoczynek = transform.position;
	}

	void Update() {
		Vector3 Poz = new Vector3(Spoczynek.x, Spoczynek.y, -Przyblizenie);
		// While a shake lasts the camera stands off its rest point by up to Sila in x and y.
		if (Time.time < KoniecShake) {
			Poz = Poz + new Vector3(Random.Range(-Sila, Sila), Random.Range(-Sila, Sila), 0);
		}
		transform.position = Poz;
	}

	public void Shake(float sila, float czas) {
		Sila = sila;
		KoniecShake = Time.time + czas;
	}
}
