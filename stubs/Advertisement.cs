// Stand-in for the ad service (Unity Ads): shows nothing, prints that an ad is shown and counts the ads.
using System;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static int shown;

		public static void Show() {
			shown++;
			Console.WriteLine("Advertisement: an ad is shown");
		}
	}
}
