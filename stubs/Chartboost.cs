// A plain stand-in for the Chartboost ad service: no ad is fetched; showing an interstitial prints its location.
using System;

namespace Chartboost
{
	public static class CBBinding
	{
		public static void init() { }

		public static void cacheInterstitial(string location) { }

		public static void showInterstitial(string location) => Console.WriteLine("interstitial " + location);
	}
}
