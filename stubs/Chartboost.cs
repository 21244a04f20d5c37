// Stand-in for the Chartboost SDK's interstitial ads (ChartboostSDK.Chartboost, CBLocation): nothing is
// drawn; caching and showing print what happened. As in the SDK, showing with nothing cached fetches an
// interstitial and shows it.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");

        readonly string name;
        CBLocation(string name) { this.name = name; }
        public override string ToString() { return name; }
    }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

        public static void cacheInterstitial(CBLocation location)
        {
            cached.Add(location);
            Debug.Log("Chartboost: interstitial cached at " + location);
        }

        public static void showInterstitial(CBLocation location)
        {
            if (cached.Remove(location))
                Debug.Log("Chartboost: interstitial shown at " + location + ", from the cache");
            else
                Debug.Log("Chartboost: interstitial shown at " + location + ", fetched as none was cached");
        }
    }
}
