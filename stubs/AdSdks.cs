// Stand-ins for the three ad SDKs (Unity Ads, AdColony, Chartboost), which can't be had here. They
// reach no network: each show writes one line naming what it would show.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize (string gameId)
		{
			initialized = !string.IsNullOrEmpty (gameId);
		}

		public static bool IsReady ()
		{
			return initialized;
		}

		public static void Show ()
		{
			Console.WriteLine ("Unity Ads: ad");
		}
	}
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation ();
	}

	public static class Chartboost
	{
		public static void showInterstitial (CBLocation location)
		{
			Console.WriteLine ("Chartboost: interstitial");
		}

		public static void showMoreApps (CBLocation location)
		{
			Console.WriteLine ("Chartboost: more apps");
		}
	}
}

public static class AdColony
{
	static List<string> zones = new List<string> ();

	public static void Configure (string appVersion, string appId, params string[] zoneIds)
	{
		zones = new List<string> (zoneIds);
	}

	public static bool IsVideoAvailable (string zoneId)
	{
		return !string.IsNullOrEmpty (zoneId) && zones.Contains (zoneId);
	}

	public static void ShowVideoAd (string zoneId)
	{
		Console.WriteLine ("AdColony: video in " + zoneId);
	}
}
