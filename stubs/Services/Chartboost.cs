// Stand-in for the Chartboost ad service (ChartboostSDK): a cached interstitial is shown once and
// printed; with auto-caching on, the next one is cached after it.
using System.Collections.Generic;
using UnityEngine;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");
        readonly string name;
        CBLocation(string name) { this.name = name; }
        public override string ToString() { return name; }
    }

    public static class Chartboost
    {
        static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();
        static bool autoCache;

        public static void setAutoCacheAds(bool autoCacheAds) { autoCache = autoCacheAds; }
        public static void cacheInterstitial(CBLocation location) { cached.Add(location); }
        public static void cacheInPlay(CBLocation location) { }
        public static bool hasInterstitial(CBLocation location) { return cached.Contains(location); }

        public static void showInterstitial(CBLocation location)
        {
            if (!cached.Remove(location)) return;
            Host.Print("Chartboost interstitial at " + location);
            if (autoCache) cached.Add(location);
        }
    }
}
