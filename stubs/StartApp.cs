// Stand-in for the StartApp advert SDK: no network, an advert is a line on the console.
using System;

namespace StartApp
{
	public static class StartAppWrapper
	{
		static bool ready, loaded;

		public static void init() => ready = true;

		// Loads one advert once init has run.
		public static void loadAd() => loaded = ready;

		// Shows the loaded advert, if any, and uses it up.
		public static void showAd()
		{
			if (!loaded) return;
			loaded = false;
			Console.WriteLine("StartApp: advert shown");
		}
	}
}
