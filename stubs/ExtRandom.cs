// Stand-in for the ExtRandom helper library: weighted chances drawn from UnityEngine.Random.
using UnityEngine;

public static class ExtRandom<T> {
	/// <summary>True with the first weight against the second: Chance(40, 60) is true 40% of the time.</summary>
	public static bool Chance(int yes, int no) {
		return Random.Range(0, yes + no) < yes;
	}
}
