/*
 * Runs an enemy gun that, while enabled, checks the player's position at random intervals and
 * fires when the player is close ahead of it. OnEnable clears eAtaku and starts the polling loop,
 * and eAtaku stays true for a whole attack, so only one Atak runs at a time. Each attack flashes
 * Laser, then spawns Kula from pool "P" at Lufa.
 */
using System.Collections;
using UnityEngine;
using PathologicalGames;


public class GunM : MonoBehaviour {

    ///Transform///
    public Transform GunT;   


    public bool eAtaku = false;
    public Transform Kula;
    public Transform Lufa;

    public GameObject Laser;
	public int RodzajAmmo;



    void Start() {
         
    }

    void OnEnable() {
        eAtaku = false;StartCoroutine(CoChwile());
    }

    void Update() {
        // Resets world rotation every frame, so GunT stays level whatever its parent does.
        GunT.eulerAngles = new Vector3(0, 0, 0);
    }


    IEnumerator CoChwile() {
        while(true) {
            float Rand = Random.Range(0.2f,1.4f);
            yield return new WaitForSeconds(Rand);
            // Fires only when the player's x is strictly between GunT.x - 20 and GunT.x. For
            // example, with the gun at 100, x from 80 to 100 exclusive.
            if (Master.instance.Player.position.x + 20f > GunT.position.x) {
                if (Master.instance.Player.position.x < GunT.position.x && !eAtaku) {
                    eAtaku = true;
                    StartCoroutine(Atak());
                }
            }
        }
    }

    IEnumerator Atak() {

        AudioManager.instance.Audio3FromString("mechanical_003", Random.Range(0.8f, 1.11f), 2f);
        Laser.gameObject.SetActive(true);
        yield return new WaitForSeconds(.15f);
        Laser.gameObject.SetActive(false);
        yield return new WaitForSeconds(.03f);
        Laser.gameObject.SetActive(true);
        yield return new WaitForSeconds(.15f);
        AudioManager.instance.Audio3FromString("weapon_laser_011", Random.Range(0.8f, 1.11f), 1f);
        // Written right before Spawn with no yield between, so it holds this gun's value when Kula
        // is spawned.
        LewelSpawn.instance.RodzajAmmo = RodzajAmmo;
        PoolManager.Pools["P"].Spawn(Kula, Lufa.position, Lufa.rotation);
        yield return new WaitForSeconds(.05f);
        Laser.gameObject.SetActive(false);
        // A cooldown of 1.2 to 2.4 s before eAtaku clears and the loop may start another attack.
        float Rand = Random.Range(1.2f, 2.4f);
        yield return new WaitForSeconds(Rand);
        eAtaku = false;
    }



}
