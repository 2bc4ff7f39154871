// Stand-in for the ad SDK (an ad service, not rebuilt): no ad is shown; the host raises the events an
// ad would, a banner click and a full-screen ad shown.
namespace AlraTec
{
    public static class Ad
    {
        public static class Banner
        {
            public static event CustomCode.EmptyEventHandler Click;

            /// <summary>Host: the user clicked the banner.</summary>
            public static void Raise() { if (Click != null) Click(); }
        }

        public static class Interstitial
        {
            public static event CustomCode.EmptyEventHandler Impression;

            /// <summary>Host: a full-screen ad was shown.</summary>
            public static void Raise() { if (Impression != null) Impression(); }
        }
    }
}
