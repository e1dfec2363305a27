// Stand-in for the Chartboost SDK (namespace ChartboostSDK), an ad service: it shows no ad and prints where an
// interstitial was shown.
using System;

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation("Default");

        readonly string name;

        CBLocation(string name)
        {
            this.name = name;
        }

        public override string ToString()
        {
            return name;
        }
    }

    public static class Chartboost
    {
        public static void showInterstitial(CBLocation location)
        {
            Console.WriteLine("Chartboost: interstitial shown at " + location);
        }
    }
}
