/*
 * Component holding a single public flag, ZAbity, on the boss.
 */
using UnityEngine;

public class EnemyBoss : MonoBehaviour {
	public bool ZAbity;
}
