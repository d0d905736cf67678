// Stand-in for the Chartboost ad service: there is no ad network here, so each call prints what it
// would cache or show.
using System;

namespace ChartboostSDK
{
    public sealed class CBLocation
    {
        public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");

        private readonly string name;

        private CBLocation(string name) => this.name = name;

        public override string ToString() => name;
    }

    public static class Chartboost
    {
        public static void cacheInterstitial(CBLocation location) => Console.WriteLine("Ad: interstitial cached for " + location);

        public static void showInterstitial(CBLocation location) => Console.WriteLine("Ad: interstitial shown at " + location);
    }
}
