// Stand-in for the Chartboost SDK (ChartboostSDK.Chartboost, CBLocation): no ad is drawn; showing or caching
// an interstitial logs its location.
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation("Default");
		public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");

		readonly string name;

		CBLocation(string name) { this.name = name; }

		public override string ToString() { return name; }
	}

	public static class Chartboost
	{
		public static void showInterstitial(CBLocation location) { Debug.Log("[Chartboost] showInterstitial " + location); }

		public static void cacheInterstitial(CBLocation location) { Debug.Log("[Chartboost] cacheInterstitial " + location); }
	}
}
