/*
 * Plays clips by name on one of three sources: each public method hands its source to Zagraj,
 * which plays the first clip in Klipy whose name matches exactly and plays nothing for an unknown
 * name.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour {
	public static AudioManager instance;
	public AudioSource Audio2;
	public AudioSource Audio3;
	public AudioSource Audio4;
	public AudioClip[] Klipy;

	void Awake() {
		instance = this;
	}

	public void Audio2FromString(string nazwa, float pitch, float glosnosc) {
		Zagraj(Audio2, nazwa, pitch, glosnosc);
	}

	public void Audio3FromString(string nazwa, float pitch, float glosnosc) {
		Zagraj(Audio3, nazwa, pitch, glosnosc);
	}

	public void Audio4FromString(string nazwa, float pitch, float glosnosc) {
		Zagraj(Audio4, nazwa, pitch, glosnosc);
	}

	void Zagraj(AudioSource zrodlo, string nazwa, float pitch, float glosnosc) {
		for (int a = 0; a < Klipy.Length; a++) {
			if (Klipy[a].name == nazwa) {
				// Pitch is set on the shared source and stays for its later plays.
				zrodlo.pitch = pitch;
				zrodlo.PlayOneShot(Klipy[a], glosnosc);
				return;
			}
		}
	}
}
