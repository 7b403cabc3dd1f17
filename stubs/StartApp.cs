// Stand-in for the StartApp advert SDK: no network, an advert is a line on the console.
using System;

namespace StartApp
{
	public static class StartAppWrapper
	{
		static bool loaded;

		public static void init() { }

		public static void loadAd() => loaded = true;

		// Shows the loaded advert, if any, and uses it up.
		public static void showAd()
		{
			if (!loaded) return;
			loaded = false;
			Console.WriteLine("StartApp: advert shown");
		}
	}
}
