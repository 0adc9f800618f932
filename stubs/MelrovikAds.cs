// Stand-in for the ad service (PelderixAdSdk), which is not rebuilt: each call prints one line saying what was asked.
using System;

namespace PelderixAdSdk {

	public static class MelrovikAds {
		public static void destroyBanners () { Console.WriteLine("(ads) banners destroyed"); }
		public static void removeAllAds () { Console.WriteLine("(ads) all ads removed"); }
		public static void getInterestitial (string tag) { Console.WriteLine("(ads) interstitial " + tag); }
		public static void logScreen (string name) { Console.WriteLine("(ads) screen logged: " + name); }
	}
}
