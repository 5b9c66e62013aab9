using System;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test builds the start's own scene on a reset engine stand-in and runs its frames.</summary>
public class GraTests {
	/// <summary>
	/// Run(Klatka) rounds 1/60 s times 60 to exactly one frame.
	/// </summary>
	const float Klatka = 1 / 60f;

	/// <summary>
	/// Without the reset, objects of an earlier scene would still get Start and Update.
	/// </summary>
	static (KinkKong Kong, GameObject Model, GunM Dzialo) Scena() {
		Engine.Reset();
		return Program.Scena();
	}

	/// <summary>
	/// Each Scena puts a new pool under "P", so the pool is looked up afresh on every read.
	/// </summary>
	static SpawnPool Pula => PoolManager.Pools["P"];

	[Fact]
	public void WejscieDochodziDoPolkiWitaSieIRyczy() {
		var s = Scena();
		Engine.Run(1);
		Assert.Equal(18, CameraT.instance.Przyblizenie);
		Engine.Run(1);
		Assert.InRange(Vector3.Distance(s.Kong.transform.position, Baza.instance.MalaCelR[0].position), 0, 2);
		Assert.Equal("Hellou", s.Kong.Anim.state);
		Assert.Equal("Morda", s.Kong.AnimMorda.state);
		Assert.Contains("Troll01_Groan_01", AudioManager.instance.Audio3.played);
		Engine.Run(5.9f);
		Assert.Equal(18, CameraT.instance.Przyblizenie);
		Engine.Run(4.2f);
		Assert.Equal(15, CameraT.instance.Przyblizenie);

		// With no ledges on one side, the boss from the right walks to 40 units from the base.
		s = Scena();
		// Emptied before any frame runs, so the boss never sees the left ledges.
		Baza.instance.MalaCelL = new Transform[0];
		Engine.Run(1.5f);
		// Baza stays at the origin, so this is the boss's own x.
		Assert.InRange(s.Kong.transform.position.x - Baza.instance.transform.position.x, 38, 42);
		Assert.Equal("Hellou", s.Kong.Anim.state);
	}

	[Fact]
	public void PetlaAtakowSkaczeNaPolkiNigdyDwaRazyZRzedu() {
		var s = Scena();
		Engine.Run(2);
		string stan = s.Kong.Anim.state;
		bool skok = false;
		int skoki = 0, ataki = 0;
		// 3600 single frames give 60 s of play after the 2 s entry.
		for (int klatka = 0; klatka < 60 * 60; klatka++) {
			Engine.Run(Klatka);
			string nowy = s.Kong.Anim.state;
			if (nowy == stan) continue;
			if (stan is "_Jump" or "JumpWiszacy" or "JumoZiemia") {
				// A jump must end exactly on the ledge numbered GdzieJestem, with no tolerance.
				Assert.Equal(Baza.instance.MalaCelR[s.Kong.GdzieJestem].position, s.Kong.transform.position);
			}
			if (nowy is "StoiJump" or "WisiJump") {
				// skok is cleared only by an attack, so two jumps with no attack between them fail
				// here.
				Assert.False(skok);
				skok = true;
				skoki++;
			} else if (nowy.StartsWith("stoi_Atak") || nowy.StartsWith("_atak")) {
				// stoi_Atak states belong to ledge 0 and _atak states to every other ledge.
				Assert.Equal(nowy.StartsWith("stoi_Atak"), s.Kong.GdzieJestem == 0);
				skok = false;
				ataki++;
			}
			stan = nowy;
		}
		Assert.True(skoki > 1 && ataki > 3, $"{skoki} jumps, {ataki} attacks");
	}

	[Fact]
	public void SzyjaCelujeWGraczaZObuStronIWracaPrzySeriiZTwarzy() {
		foreach (bool zPrawej in new[] { false, true }) {
			var s = Scena();
			// Set after building but before the first frame, so the boss runs the whole second on
			// that side.
			s.Kong.JestemZ_Prawej = zPrawej;
			Engine.Run(1);
			Vector3 szyja = s.Kong.Szyja.position, gracz = Master.instance.Player.position;
			// For a neck at (30, 6) and the player at the origin, Atan2(-6, -30) gives about
			// -168.7 degrees.
			float cel = Mathf.Atan2(gracz.y - szyja.y, gracz.x - szyja.x) * Mathf.Rad2Deg;
			// Turned 180 degrees around y, the neck's own x axis points at 180 - z.
			float z = s.Kong.Szyja.eulerAngles.z, wskazuje = zPrawej ? 180 - z : z;
			// IEEERemainder folds the difference into -180..180, so 191.3 and -168.7 count as
			// equal; half a degree is allowed.
			Assert.InRange(Math.Abs(Math.IEEERemainder(wskazuje - cel, 360)), 0, 0.5);
			s.Model.SendMessage("FaceAtak");
			Engine.Run(0.6f);
			Assert.InRange(s.Kong.Szyja.eulerAngles.z, -1, 1);
		}
	}

	[Fact]
	public void SerieZTwarzyIRamionStrzelajaZKazdejLufy() {
		var s = Scena();
		// The gun is switched off so its shots do not add to the pool count.
		s.Dzialo.gameObject.SetActive(false);
		Engine.Run(0.1f);
		Seria(s.Model, "FaceAtak", s.Kong.GunFace, 30, 1);
		Assert.Contains("Troll01_Attack_05", AudioManager.instance.Audio2.played);
		Seria(s.Model, "ArmAtak", s.Kong.GubReka, 20, 0);

		// With no master the bursts still fire, without the sounds measured from the player.
		Master.instance = null;
		Seria(s.Model, "FaceAtak", s.Kong.GunFace, 30, 1);
		Seria(s.Model, "ArmAtak", s.Kong.GubReka, 20, 0);
	}

	static void Seria(GameObject model, string zdarzenie, Transform[] lufy, int strzaly, int rodzajAmmo) {
		// przed fixes the count before the burst; sprawdzone marks how far the new projectiles
		// have been checked.
		int przed = Pula.spawned.Count, sprawdzone = przed;
		model.SendMessage(zdarzenie);
		for (int klatka = 0; klatka < 3 * 60; klatka++) {
			// Checked before each frame too, so projectiles spawned at once by SendMessage are
			// seen; each must sit exactly on one muzzle.
			foreach (var kula in Pula.spawned.Skip(sprawdzone)) {
				Assert.Equal(rodzajAmmo, LewelSpawn.instance.RodzajAmmo);
				Assert.Contains(lufy, lufa => lufa.position.Equals(kula.position));
			}
			sprawdzone = Pula.spawned.Count;
			Engine.Run(Klatka);
		}
		// The count over the 3 s window must be exact: 30 from the face, 20 from the arms.
		Assert.Equal(strzaly, Pula.spawned.Count - przed);
		Assert.All(lufy, lufa => Assert.False(lufa.gameObject.activeSelf));
	}

	[Fact]
	public void ZdarzeniaAnimacjiRyczaSmiejaSieITrzesaKamera() {
		var s = Scena();
		Engine.Run(0.1f);
		var audio = AudioManager.instance;
		// No frame runs after the message, so the roar and sound must come from the call itself.
		s.Model.SendMessage("MordaArgh");
		Assert.Equal("Morda", s.Kong.AnimMorda.state);
		Assert.Contains("Troll01_Groan_01", audio.Audio3.played);
		s.Kong.gameObject.SendMessage("Smiech");
		Assert.Equal("Smiech", s.Kong.AnimMorda.state);
		Assert.Contains("Troll01_L", audio.Audio4.played);

		var kamera = CameraT.instance.transform;
		Vector3 spoczynek = kamera.position;
		s.Model.SendMessage("StukMAchine");
		Assert.Contains("mechanical_002", audio.Audio3.played);
		Engine.Run(0.1f);
		// CameraT rebuilds its position from the rest point each Update, so once the shake time
		// passes no offset is left and exact equality holds.
		Assert.NotEqual(spoczynek, kamera.position);
		Engine.Run(1);
		Assert.Equal(spoczynek, kamera.position);

		Master.instance = null;
		s.Model.SendMessage("MordaArgh");
		Assert.Equal("Morda", s.Kong.AnimMorda.state);
	}

	[Fact]
	public void DzialoStrzelaGdyGraczJestMniejNiz20ZLewej() {
		var s = Scena();
		// The player stands 10 units left of the gun.
		Master.instance.Player.position = new Vector3(s.Dzialo.GunT.position.x - 10, 0, 0);
		// Tilted first, so the next assertion shows one frame bringing the gun back to zero.
		s.Dzialo.GunT.eulerAngles = new Vector3(0, 0, 30);
		Engine.Run(Klatka);
		Assert.Equal(Vector3.zero, s.Dzialo.GunT.eulerAngles);
		for (int klatka = 0; klatka < 3 * 60 && Pula.spawned.Count == 0; klatka++) {
			Engine.Run(Klatka);
		}
		var kula = Assert.Single(Pula.spawned);
		Assert.Equal(s.Dzialo.Lufa.position, kula.position);
		Assert.Equal(2, LewelSpawn.instance.RodzajAmmo);
		Assert.Contains("mechanical_003", AudioManager.instance.Audio3.played);
		Assert.Contains("weapon_laser_011", AudioManager.instance.Audio3.played);
		Engine.Run(0.1f);
		Assert.False(s.Dzialo.Laser.activeSelf);

		// Switched off in the middle of an attack and on again, the gun fires again.
		s.Dzialo.gameObject.SetActive(false);
		s.Dzialo.gameObject.SetActive(true);
		Engine.Run(2);
		Assert.Equal(2, Pula.spawned.Count);

		// Offset -5 puts the player 5 right of the gun, and 25 puts them 25 to its left; neither
		// may draw a shot in 5 s.
		foreach (float odGracza in new[] { -5f, 25f }) {
			s = Scena();
			Master.instance.Player.position = new Vector3(s.Dzialo.GunT.position.x - odGracza, 0, 0);
			Engine.Run(5);
			Assert.Empty(Pula.spawned);
		}
	}

	[Fact]
	public void ZamkniecieOknaBrakuKasyUstawiaRevive30IZamykaOkna() {
		Scena();
		Engine.Run(Klatka);
		// Set to 5 first, so the 30 can only come from the click.
		Revive.instance.Time = 5;
		BtnClosZaMKasy.instance.gameObject.SendMessage("OnClick");
		Assert.Equal(30, Revive.instance.Time);
		Assert.All(Master.instance.Okna, okno => Assert.False(okno.activeSelf));

		Scena();
		Engine.Run(Klatka);
		// Without a Revive instance the click must still close every window.
		Revive.instance = null;
		BtnClosZaMKasy.instance.gameObject.SendMessage("OnClick");
		Assert.All(Master.instance.Okna, okno => Assert.False(okno.activeSelf));
	}

	[Fact]
	public void ReklamaPokazujeSieRazIChowaPrzycisk() {
		Scena();
		Engine.Run(Klatka);
		// Advertisement.shown is static and Engine.Reset leaves it alone, so the count is compared
		// with its value before the click.
		int przed = Advertisement.shown;
		BtnWatchAds.instance.gameObject.SendMessage("OnClick");
		Assert.Equal(przed + 1, Advertisement.shown);
		Assert.False(BtnWatchAds.instance.gameObject.activeSelf);
	}
}
