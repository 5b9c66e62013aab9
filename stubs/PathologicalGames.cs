// Stand-in for the PathologicalGames pool library: pools by name, each spawning new instances of a prefab.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames {
	public static class PoolManager {
		public static Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
	}

	public class SpawnPool {
		public List<Transform> spawned = new List<Transform>();

		public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot) {
			var instance = new GameObject(prefab.gameObject.name).transform;
			instance.position = pos;
			instance.rotation = rot;
			spawned.Add(instance);
			return instance;
		}
	}
}
