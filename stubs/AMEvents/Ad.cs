// Stand-in for the ad service (not the service): no ads are fetched or shown. Showing an
// interstitial logs and raises Impression then Closed; the banner and cross-promotion calls log;
// CrossClicked is never raised by it.
using System;

namespace AMEvents
{
    public static class Ad
    {
        public static event Action CrossClicked;

        public static void EnableCross(bool enable) { UnityEngine.Debug.Log("Ad: cross promotion " + (enable ? "on" : "off")); }

        public static class Interstitial
        {
            public static event Action Impression;
            public static event Action Closed;

            public static void Show()
            {
                UnityEngine.Debug.Log("Ad: interstitial shown");
                if (Impression != null) Impression();
                if (Closed != null) Closed();
            }
        }

        public static class Banner
        {
            public static void DisableAd() { UnityEngine.Debug.Log("Ad: banner off"); }
        }
    }
}
