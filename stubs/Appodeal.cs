/*
 * Stand-in for Appodeal's Unity plugin: no ad is fetched or shown. It keeps which ad types (bit
 * masks, as AdMob passes them) are loaded and writes a line for each ad that would be shown.
 */
using System;

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        static int loaded, notAutoCached;

        public static void disableLocationPermissionCheck()
        {
        }

        public static void setAutoCache(int adTypes, bool autoCache)
        {
            notAutoCached = autoCache ? notAutoCached & ~adTypes : notAutoCached | adTypes;
        }

        public static void initialize(string appKey, int adTypes)
        {
            loaded = adTypes & ~notAutoCached;
            Console.WriteLine("ad SDK started");
        }

        public static void cache(int adTypes)
        {
            loaded |= adTypes;
        }

        public static bool isLoaded(int adTypes) => (loaded & adTypes) == adTypes;

        // An auto-cached type is loaded again at once, so only the others are used up.
        public static void show(int adTypes)
        {
            string name = adTypes == 3 ? "interstitial" : adTypes == 16 ? "banner at the top" : adTypes == 128 ? "rewarded video" : "type " + adTypes;
            Console.WriteLine("ad shown: " + name);
            loaded &= ~(adTypes & notAutoCached);
        }
    }
}

namespace AppodealAds.Unity.Android
{
    // Only declares the namespace that AppodealAdsClientFactory.cs names in its using line.
    class AndroidAppodealClient
    {
    }
}
