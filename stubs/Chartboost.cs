// Stand-in for the Chartboost SDK's interstitial ads (ChartboostSDK.Chartboost, CBLocation): no ad is
// fetched or shown; caching and showing print what happened.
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
                Debug.Log("Chartboost: interstitial shown at " + location);
            else
                Debug.Log("Chartboost: no interstitial cached at " + location + ", nothing shown");
        }
    }
}
