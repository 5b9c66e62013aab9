/*
 * Drives a two-sided boss that walks in, greets the player, then loops forever between random
 * jumps and attacks while its neck tracks the player. Start launches a camera-zoom coroutine and
 * the entry coroutine; the entry coroutine ends by calling LosujAtak, and every jump or attack
 * coroutine calls LosujAtak again when it finishes, which keeps the cycle going. GdzieJestem,
 * GdzieBylem and BylJump carry the boss's position index and last action between these calls.
 * FireFace and FireArm are public entry points that run timed volleys from the muzzle arrays, and
 * FaceFire tells Update to straighten the neck while the face gun fires.
 */
using UnityEngine;
using System.Collections;

public class KinkKong : MonoBehaviour {
	public Transform Szyja;

	/// <summary>
	/// Cached transform, assigned in Start and used by the movement code instead of calling
	/// transform each time.
	/// </summary>
	public Transform trans;
	public Animator Anim;
	public Animator AnimMorda;

	float SpeedWalk = 10;

	/// <summary>
	/// Target neck rotation; only z is used, and it feeds the SmoothDamp in Update.
	/// </summary>
	Vector3 Angle;
	float AngleSmoth;
	float Vel;


	public bool FaceFire;
	public Transform Kula;

	/// <summary>
	/// True when the boss sits on the right side; the body is then turned 180 degrees on y, which
	/// flips the direction of local movement and the sign of the neck angle.
	/// </summary>
	public bool JestemZ_Prawej;
	public EnemyBoss EnemyBossSkr;

	public Transform[] GubReka;
	public Transform[] GunFace;

	Vector3 Vel2;

	/// <summary>
	/// Index of the previous spot, saved at the start of LosujAtak so JumpPietro can choose its
	/// take-off animation.
	/// </summary>
	public int GdzieBylem;
	/// <summary>
	/// Index into the side's target array; 0 means the boss stands on the ground spot, any other
	/// value selects the hanging attacks.
	/// </summary>
	public int GdzieJestem;

	/// <summary>
	/// Set after a jump and cleared after an attack, so a jump is never picked twice in a row.
	/// </summary>
	bool BylJump;

	void Start () {
		trans = transform;
		if (JestemZ_Prawej) {
			trans.eulerAngles = new Vector3(0,180,0);
		}
		StartCoroutine (CoJakisCzas());

		StartCoroutine (Paczatek ());
	}
	
	/// <summary>
	/// Sets the camera's Przyblizenie to 18 once per second for 8 seconds, then sets it to 15 every
	/// 4 seconds while the object is active.
	/// </summary>
	IEnumerator CoJakisCzas(){
		int licznik = 8;
		while (licznik > 0) {
			CameraT.instance.Przyblizenie = 18;
			yield return new WaitForSeconds(1);
			licznik--;
		}

		while (gameObject.activeSelf) {
			yield return new WaitForSeconds(4);
			CameraT.instance.Przyblizenie = 15;
		}
	}

	void Update () {

		if (Master.instance != null) {
			if (Master.instance.Player != null) {
				if (FaceFire == false) {
					if (JestemZ_Prawej == false) {
						// Angle from the neck to the player in degrees; for a player directly
						// above, atan2(+dy, 0) gives 90.
						Angle = new Vector3 (0, 0, Mathf.Atan2 (Master.instance.Player.position.y - Szyja.position.y, Master.instance.Player.position.x - Szyja.position.x) * Mathf.Rad2Deg);
					} else {
						// Vector is reversed because the body is flipped on y, so the same visual
						// aim needs the mirrored angle.
						Angle = new Vector3 (0, 0, Mathf.Atan2(Szyja.position.y - Master.instance.Player.position.y, Szyja.position.x - Master.instance.Player.position.x) * Mathf.Rad2Deg);
					}
				} else {
					Angle = new Vector3 (0, 0, 0);
				}
				// Eases toward the target over about 0.1 seconds instead of snapping; Vel holds
				// SmoothDamp's velocity between frames.
				AngleSmoth =  Mathf.SmoothDamp (AngleSmoth, Angle.z, ref Vel, 0.1f);
				if (JestemZ_Prawej == false) {
					Szyja.eulerAngles = new Vector3 (Szyja.eulerAngles.x, Szyja.eulerAngles.y,AngleSmoth);
				} else {
					Szyja.eulerAngles = new Vector3 (0,180,-AngleSmoth);
				}
			}
		}

	}

	IEnumerator Paczatek(){
		// Waits one frame before reading Baza.instance.
		yield return null;
		float OdlOdBazy = 1000;
		// If either side has no targets, the boss first walks until it is within 2 units of a
		// fixed offset from the base: base x + 10 on the left, base x + 40 on the right.
		if (Baza.instance.MalaCelL.Length == 0  || Baza.instance.MalaCelR.Length == 0) {

			while (OdlOdBazy > 2) {
				if(JestemZ_Prawej == false){
					OdlOdBazy = Baza.instance.transform.position.x + 10 - trans.position.x;
					print("tutajJestem"+OdlOdBazy);
					yield return null;
					// Moves along local +x; on the right side the 180 degree y turn makes this
					// travel toward smaller world x.
					trans.Translate (new Vector3 (SpeedWalk * Time.deltaTime,0, 0));
				}else{
					OdlOdBazy = trans.position.x - (Baza.instance.transform.position.x + 40) ;
					print("tutajJestem"+OdlOdBazy);
					yield return null;
					trans.Translate (new Vector3 (SpeedWalk * Time.deltaTime,0, 0));
				}
			}
		}

		// OdlOdBazy is shared with the first loop, so if that loop ran it already ended at 2 or
		// less and this walk to target 0 is skipped.
		if (JestemZ_Prawej == false && Baza.instance.MalaCelL.Length != 0) {
			while (OdlOdBazy > 2) {
				print("tutajJestem2");
				OdlOdBazy = Baza.instance.MalaCelL[0].position.x - trans.position.x;
				yield return null;
				trans.Translate (new Vector3 (SpeedWalk * Time.deltaTime,0, 0));
			}

		} else if (JestemZ_Prawej && Baza.instance.MalaCelR != null){
			while (OdlOdBazy > 2) {
				print("tutaj");
				OdlOdBazy = trans.position.x - Baza.instance.MalaCelR[0].position.x ;
				yield return null;
				trans.Translate (new Vector3 (SpeedWalk * Time.deltaTime,0, 0));
			}
		
		}
		
		// After arriving, plays the greeting, roars half a second later, zooms the camera, waits a
		// second and starts the attack cycle.
		Anim.CrossFade("Hellou",0.5f);
		yield return new WaitForSeconds (0.5f);
		MordaArgh ();

		CameraT.instance.Przyblizenie = 18;

		yield return new WaitForSeconds (1);

		LosujAtak ();
	}

	void LosujAtak(){
		GdzieBylem = GdzieJestem;
		bool coBylo = false;
		// Jumps are only considered when the current side has more than one target, which also
		// lets the do-while below find an index other than the current one.
		if ((Baza.instance.MalaCelL.Length > 1 && JestemZ_Prawej == false) || (Baza.instance.MalaCelR.Length > 1 && JestemZ_Prawej)) {
		
			int LiczbaLosu = 0;
			// Nothing else is tried when the chance call fails or the last action was a jump; the
			// attack blocks below then run instead.
			if (ExtRandom<bool>.Chance (40/*%*/, 60/*%*/) && BylJump == false) {
				coBylo = true;
				do {
					if (JestemZ_Prawej == false) {
						LiczbaLosu = Random.Range (0, Baza.instance.MalaCelL.Length);
					} else {
						LiczbaLosu = Random.Range (0, Baza.instance.MalaCelR.Length);
					}
				} while(LiczbaLosu == GdzieJestem);
				GdzieJestem = LiczbaLosu;
				if (LiczbaLosu != 0) {
					StartCoroutine (JumpPietro (LiczbaLosu));
				} else {
					StartCoroutine (JumpParter (LiczbaLosu));
				}

			}
			
		}


		// coBylo stops an attack from starting on the same call that started a jump; otherwise one
		// of three attacks is chosen by spot: ground attacks at index 0, hanging attacks
		// elsewhere.
		if (GdzieJestem == 0 && coBylo == false) {
			int losuj = Random.Range(0,3);
			if(losuj == 0){
				StartCoroutine (StoiAtak1());
			}else if(losuj == 1){
				StartCoroutine (StoiAtak2());
			}if(losuj == 2){
				StartCoroutine (StoiAtak3());
			}
		} else if (GdzieJestem != 0 && coBylo == false) {
			int losuj = Random.Range(0,3);
			if(losuj == 0){
				StartCoroutine (WisiAtak1());
			}else if(losuj == 1){
				StartCoroutine (WisiAtak2());
			}if(losuj == 2){
				StartCoroutine (WisiAtak3());
			}
			
		}
	
	}

	/// <summary>
	/// Jumps back to the ground spot; used only when the chosen index is 0.
	/// </summary>
	IEnumerator  JumpParter(int Gdzie){

		Anim.CrossFade ("WisiJump",0.5f);
		AudioManager.instance.Audio4FromString("Troll01_AttackLong_01", Random.Range(0.89f, 1.23f), 1f);
		yield return new WaitForSeconds (1);
		
		Anim.Play ("JumoZiemia",0,0);

		// skala grows by 2 per second, so at 60 fps it reaches 1 after 30 frames (0.5 s); at 30
		// fps it reaches 1 after 15 frames and Lerp clamps the rest, while above 60 fps the final
		// assignment to To closes the gap.
		int liczbaKlatek = 30;
		
		
		Vector3 From = trans.position;
		Vector3 To = Vector3.zero;
		if (JestemZ_Prawej == false) {
			To = Baza.instance.MalaCelL [Gdzie].position;
		} else {
			To = Baza.instance.MalaCelR [Gdzie].position;
		}
		float X = From.x;
		float Y = From.y;

		float skala = 0;
		while (liczbaKlatek > 0) {
			liczbaKlatek--;
			skala += 2 * Time.deltaTime;
			yield return null;
			if (JestemZ_Prawej == false) {
				// The target position is re-read every frame, so the arc follows a target that
				// moves during the jump.
				X = Mathf.Lerp (From.x, Baza.instance.MalaCelL [Gdzie].position.x, skala);
				Y = Mathf.Lerp (From.y, Baza.instance.MalaCelL [Gdzie].position.y, skala);
			} else {
				X = Mathf.Lerp (From.x, Baza.instance.MalaCelR [Gdzie].position.x, skala);
				Y = Mathf.Lerp (From.y, Baza.instance.MalaCelR [Gdzie].position.y, skala);
			}
			
			trans.position = new Vector3 (X, Y, trans.position.z);
			
		}
		AudioManager.instance.Audio4FromString("mechanical_001", Random.Range(0.89f, 1.23f), 1f);
		trans.position = To;
		yield return new WaitForSeconds (1);
		// Marks the jump so the next LosujAtak picks an attack.
		BylJump = true;
		LosujAtak ();
	}

	IEnumerator StoiAtak1(){
		// The attack animation is skipped once ZAbity is set, but the wait and the next LosujAtak
		// still run.
		if (EnemyBossSkr.ZAbity == false) {
			Anim.CrossFade ("stoi_Atak1",0.5f);
		}
		yield return new WaitForSeconds (5);
		yield return new WaitForSeconds (1);
		BylJump = false;
		LosujAtak ();
	}
	IEnumerator StoiAtak2(){
		if (EnemyBossSkr.ZAbity == false) {
			Anim.CrossFade ("stoi_Atak2",0.5f);
		}
		yield return new WaitForSeconds (5);
		yield return new WaitForSeconds (1);
		BylJump = false;
		LosujAtak ();
	}
	IEnumerator StoiAtak3(){
		if (EnemyBossSkr.ZAbity == false) {
			Anim.CrossFade ("stoi_Atak3",0.5f);
		}
		yield return new WaitForSeconds (5);
		yield return new WaitForSeconds (1);
		BylJump = false;
		LosujAtak ();
	}
	IEnumerator JumpPietro(int Gdzie){
		// Take-off animation depends on where the boss was: the standing jump from index 0, the
		// hanging jump otherwise.
		if (GdzieBylem == 0) {
			Anim.CrossFade ("StoiJump",0.5f);
		}
		if (GdzieBylem != 0) {
			Anim.CrossFade ("WisiJump",0.5f);
		}
		yield return new WaitForSeconds (1);
		AudioManager.instance.Audio4FromString("Troll01_AttackLong_01", Random.Range(0.89f, 1.23f), 1f);
		yield return new WaitForSeconds (1);
		// The in-flight animation covers hanging-to-hanging and ground-to-hanging; callers only
		// reach this coroutine with a nonzero Gdzie.
		if (GdzieBylem != 0 && Gdzie != 0) {
			Anim.CrossFade ("JumpWiszacy",0.1f);
		}
		if (GdzieBylem == 0 && Gdzie != 0) {
			Anim.CrossFade ("_Jump",0.01f,0,0);
		}

		int liczbaKlatek = 30;

	
		Vector3 From = trans.position;
		Vector3 To = Vector3.zero;
		if (JestemZ_Prawej == false) {
			To = Baza.instance.MalaCelL [Gdzie].position;
		} else {
			To = Baza.instance.MalaCelR [Gdzie].position;
		}
		float X = From.x;
		float Y = From.y;

		float skala = 0;
		while (liczbaKlatek > 0) {
			liczbaKlatek--;
			skala += 2 * Time.deltaTime;
			yield return null;
			if (JestemZ_Prawej == false) {
				X = Mathf.Lerp (From.x, Baza.instance.MalaCelL [Gdzie].position.x, skala);
				Y = Mathf.Lerp (From.y, Baza.instance.MalaCelL [Gdzie].position.y, skala);
			} else {
				X = Mathf.Lerp (From.x, Baza.instance.MalaCelR [Gdzie].position.x, skala);
				Y = Mathf.Lerp (From.y, Baza.instance.MalaCelR [Gdzie].position.y, skala);
			}
		
			trans.position = new Vector3 (X, Y, trans.position.z);

		}
		AudioManager.instance.Audio4FromString("mechanical_001", Random.Range(0.89f, 1.23f), 1f);
		trans.position = To;
		yield return new WaitForSeconds (1);
		BylJump = true;
		LosujAtak ();
	}

	IEnumerator WisiAtak1(){
		if (EnemyBossSkr.ZAbity == false) {
			Anim.CrossFade ("_atak1", 0.5f);
		}
		yield return new WaitForSeconds (5);
		yield return new WaitForSeconds (1);
		BylJump = false;
		LosujAtak ();
	}
	IEnumerator WisiAtak2(){
		if (EnemyBossSkr.ZAbity == false) {
			Anim.CrossFade ("_atak2", 0.5f);
		}
		yield return new WaitForSeconds (5);
		yield return new WaitForSeconds (1);
		BylJump = false;
		LosujAtak ();
	}
	IEnumerator WisiAtak3(){
		if (EnemyBossSkr.ZAbity == false) {
			Anim.CrossFade ("_atak3",0.5f);
		}
		yield return new WaitForSeconds (5);
		yield return new WaitForSeconds (1);
		BylJump = false;
		LosujAtak ();
	}

	void MordaArgh(){
		AnimMorda.Play ("Morda",0,0);
		if (Master.instance != null) {
			float OdlOdPlay = Vector3.Distance(Master.instance.Player.position,transform.position);
			
			// Volume falls linearly with distance: at 25 units it is 1 - 25/50 = 0.5.
			AudioManager.instance.Audio3FromString("Troll01_Groan_01", Random.Range(0.89f, 1.23f), 1 - OdlOdPlay / 50);
		}
	}


	void MordaAtack(){
	
		AnimMorda.Play ("Atak",0,0);

		if (Master.instance != null) {
			float OdlOdPlay = Vector3.Distance(Master.instance.Player.position,transform.position);

			AudioManager.instance.Audio2FromString("Troll01_Attack_05", Random.Range(0.89f, 1.23f), 1 - OdlOdPlay / 50);
		}
	}

	public void FireFace(){
		StartCoroutine (FireFaceE());
	}

	/// <summary>
	/// Fires 30 shots 0.05 s apart (about 1.5 s) while FaceFire holds the neck at angle 0.
	/// </summary>
	IEnumerator FireFaceE(){
		int Strzaly = 30;
		int id = 0;
		FaceFire = true;

		MordaAtack ();

		yield return new WaitForSeconds (0.3f);
		while (Strzaly > 0) {
			Strzaly--;
			// id is advanced before use, so with 3 muzzles the order is 1, 2, 0, 1, 2, 0 and so
			// on.
			if(id >= GunFace.Length - 1 ){
				id = 0;
			}else{
				id++;
			}
			GunFace[id].gameObject.SetActive(true);

			if (Master.instance != null) {
				float OdlOdPlay = Vector3.Distance(Master.instance.Player.position,transform.position);
				AudioManager.instance.Audio3FromString("weap", Random.Range(0.89f, 1.23f), 1 - OdlOdPlay / 40);
			}

			// Set right before each spawn from pool "P", so this volley's bullets spawn with type
			// 1.
			LewelSpawn.instance.RodzajAmmo = 1;
			
			PathologicalGames.PoolManager.Pools["P"].Spawn(Kula,GunFace[id].transform.position,GunFace[id].transform.rotation );

			yield return new WaitForSeconds(0.05f);
			GunFace[id].gameObject.SetActive(false);
		}
		yield return null;

		// Turns every muzzle off at the end, not only the last one used.
		for (int a=0; a < GunFace.Length;a++) {
			GunFace [a].gameObject.SetActive (false);
		}

		FaceFire = false;
	}

	public void FireArm(){
		StartCoroutine (FireArmE());
	}

	/// <summary>
	/// Arm volley: 20 shots 0.08 s apart (about 1.6 s) using the same rotating-index scheme, with
	/// ammo type 0.
	/// </summary>
	IEnumerator FireArmE(){
		int Strzaly = 20;
		int id = 0;
		FaceFire = false;
		
		
		while (Strzaly > 0) {
			Strzaly--;
			if(id >= GubReka.Length - 1 ){
				id = 0;
			}else{
				id++;
			}
			GubReka[id].gameObject.SetActive(true);

			if (Master.instance != null) {
				float OdlOdPlay = Vector3.Distance(Master.instance.Player.position,transform.position);
				AudioManager.instance.Audio3FromString("weap", Random.Range(0.89f, 1.23f), 1 - OdlOdPlay / 40);
			}

			LewelSpawn.instance.RodzajAmmo = 0;
				
			PathologicalGames.PoolManager.Pools["P"].Spawn(Kula,GubReka[id].transform.position,GubReka[id].transform.rotation );
			
			yield return new WaitForSeconds(0.08f);
			GubReka[id].gameObject.SetActive(false);
		}
		yield return null;
		
		for (int a=0; a < GubReka.Length;a++) {
			GubReka [a].gameObject.SetActive (false);
		}

	}

	public void Smiech(){
		AnimMorda.Play ("Smiech",0,0);
		AudioManager.instance.Audio4FromString("Troll01_L", Random.Range(0.89f, 1.23f), 1f);
	}
	
}
