// The start: does the engine's part. It builds the scene in code, runs the frames through the engine
// stand-in, sends the boss's animation events as its Animator would, and clicks the windows' buttons.
using System;
using System.Linq;
using PathologicalGames;
using UnityEngine;

public static class Program {
	/// <summary>Builds the game's scene with the real classes; the tests build the same one.</summary>
	public static (KinkKong Kong, GameObject Model, GunM Dzialo) Scena() {
		var master = new GameObject("Master").AddComponent<Master>();
		master.Player = Punkt("Player", 0, 0);

		var audio = new GameObject("AudioManager").AddComponent<AudioManager>();
		audio.Audio2 = new GameObject("Audio2").AddComponent<AudioSource>();
		audio.Audio3 = new GameObject("Audio3").AddComponent<AudioSource>();
		audio.Audio4 = new GameObject("Audio4").AddComponent<AudioSource>();
		// Names must match exactly: AudioManager looks clips up by name and plays nothing for a
		// name it lacks.
		string[] klipy = { "Troll01_Groan_01", "Troll01_Attack_05", "Troll01_AttackLong_01", "Troll01_L", "weap",
			"mechanical_001", "mechanical_002", "mechanical_003", "weapon_laser_011" };
		audio.Klipy = klipy.Select(n => new AudioClip { name = n }).ToArray();

		new GameObject("Camera").AddComponent<CameraT>().transform.position = new Vector3(0, 2, -15);
		new GameObject("LewelSpawn").AddComponent<LewelSpawn>();
		// Kula serves as the projectile prefab; SpawnPool.Spawn copies only its name into a new
		// object at the given position.
		var kula = Punkt("Kula", 0, -100);
		PoolManager.Pools["P"] = new SpawnPool();

		var baza = new GameObject("Baza").AddComponent<Baza>();
		// Ledge points on each side of the base, which stays at the origin; the tests index
		// MalaCelR by the boss's GdzieJestem.
		baza.MalaCelL = new[] { Punkt("MalaCelL0", -30, 0), Punkt("MalaCelL1", -34, 8), Punkt("MalaCelL2", -30, 14) };
		baza.MalaCelR = new[] { Punkt("MalaCelR0", 30, 0), Punkt("MalaCelR1", 34, 8), Punkt("MalaCelR2", 30, 14) };

		var oknoRevive = new GameObject("OknoRevive");
		oknoRevive.AddComponent<Revive>().Time = 10;
		var oknoBrakKasy = new GameObject("OknoBrakKasy");
		oknoBrakKasy.AddComponent<BtnClosZaMKasy>();
		master.Okna = new[] { oknoRevive, oknoBrakKasy };
		var reklama = new GameObject("BtnWatchAds");
		// The button's own object is its CalyButton; the ads test expects that object to be
		// inactive after one click.
		reklama.AddComponent<BtnWatchAds>().CalyButton = reklama;
		new GameObject("UnityAdsKontr").AddComponent<UnityAdsKontr>();

		var dzialo = new GameObject("GunM").AddComponent<GunM>();
		dzialo.GunT = Punkt("GunT", 15, 3);
		dzialo.Lufa = Punkt("Lufa", 14, 3);
		dzialo.Kula = kula;
		dzialo.Laser = new GameObject("Laser");
		dzialo.Laser.SetActive(false);
		dzialo.RodzajAmmo = 2;

		var kong = new GameObject("KinkKong").AddComponent<KinkKong>();
		// The boss starts at x 45; the first test expects it within 2 units of MalaCelR[0], at x
		// 30, after 2 s.
		kong.transform.position = new Vector3(45, 0, 0);
		kong.JestemZ_Prawej = true;
		kong.Szyja = Punkt("Szyja", 30, 6);
		kong.Kula = kula;
		kong.EnemyBossSkr = kong.gameObject.AddComponent<EnemyBoss>();
		kong.GunFace = new[] { Punkt("GunFace0", 28, 7), Punkt("GunFace1", 28, 6), Punkt("GunFace2", 28, 5) };
		kong.GubReka = new[] { Punkt("GubReka0", 26, 3), Punkt("GubReka1", 34, 3) };
		foreach (var lufa in kong.GunFace.Concat(kong.GubReka)) {
			// The muzzles start inactive; the burst test expects each of them inactive again once
			// a burst ends.
			lufa.gameObject.SetActive(false);
		}
		var model = Punkt("KongModel", 30, 0).gameObject;
		// Animator and KongAnim share the model object, so events sent to the model reach
		// KongAnim, while Smiech goes to the boss object.
		kong.Anim = model.AddComponent<Animator>();
		kong.AnimMorda = new GameObject("KongMorda").AddComponent<Animator>();
		var kongAnim = model.AddComponent<KongAnim>();
		kongAnim.AnimMorda = kong.AnimMorda;
		kongAnim.KongSkrypt = kong;
		return (kong, model, dzialo);
	}

	static Transform Punkt(string nazwa, float x, float y) {
		var punkt = new GameObject(nazwa).transform;
		punkt.position = new Vector3(x, y, 0);
		return punkt;
	}

	static void Main() {
		// The object list and clock start empty and Random is seeded with 0, so the printed run
		// repeats.
		Engine.Reset();
		var (kong, model, _) = Scena();
		var pula = PoolManager.Pools["P"];
		// 80 steps of Run(0.5f), 30 frames each, make 40 s; events fire after their step, so case
		// 9 comes at 4.5 s.
		for (int polSekundy = 1; polSekundy <= 80; polSekundy++) {
			Engine.Run(0.5f);
			switch (polSekundy) {
				case 9: model.SendMessage("StukMAchine"); break;
				case 14: model.SendMessage("MordaArgh"); break;
				case 20: model.SendMessage("FaceAtak"); break;
				case 28: model.SendMessage("ArmAtak"); break;
				case 36: kong.gameObject.SendMessage("Smiech"); break;
			}
			if (polSekundy % 2 == 0) {
				Console.WriteLine($"[{polSekundy / 2} s] boss {kong.transform.position}, neck {kong.Szyja.eulerAngles.z:0.#}, camera {CameraT.instance.transform.position}, zoom {CameraT.instance.Przyblizenie}, projectiles {pula.spawned.Count}");
			}
		}
		// SendMessage finds OnClick by reflection on each MonoBehaviour of the object, whatever
		// its access.
		BtnWatchAds.instance.gameObject.SendMessage("OnClick");
		BtnClosZaMKasy.instance.gameObject.SendMessage("OnClick");
		Console.WriteLine($"revive time {Revive.instance.Time}, windows open: {Master.instance.Okna.Count(o => o.activeSelf)}, ads button visible: {BtnWatchAds.instance.gameObject.activeSelf}");
	}
}
