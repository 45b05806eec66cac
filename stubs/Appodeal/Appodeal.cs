// Stand-in for the Appodeal ad SDK (AppodealAds.Unity.Api); not Appodeal. No ads, no money: shows are recorded.
using System.Collections.Generic;
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public static string AppKey { get; private set; }
        // Host hook: the ad types show() was called with while loaded, in order.
        public static readonly List<int> Shown = new List<int>();

        static Appodeal()
        {
            Engine.OnReset += () =>
            {
                AppKey = null;
                Shown.Clear();
            };
        }

        public static void initialize(string appKey)
        {
            AppKey = appKey;
        }

        public static bool isLoaded(int adType)
        {
            return !string.IsNullOrEmpty(AppKey);
        }

        public static bool show(int adType)
        {
            if (!isLoaded(adType))
            {
                return false;
            }
            Shown.Add(adType);
            return true;
        }
    }
}
