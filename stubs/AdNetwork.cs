// Stand-in for the ad network: prints what it would show and reports every rewarded video as
// watched to its end.
using System;

namespace Ads
{
    public static class AdNetwork
    {
        public static void ShowBanner()
        {
            Console.WriteLine("[ads] banner shown");
        }

        public static void HideBanner()
        {
            Console.WriteLine("[ads] banner hidden");
        }

        public static void ShowInterstitial()
        {
            Console.WriteLine("[ads] interstitial shown");
        }

        // Calls back with true when the video was watched to its end.
        public static void ShowRewardedVideo(Action<bool> onClosed)
        {
            Console.WriteLine("[ads] rewarded video shown");
            onClosed(true);
        }
    }
}
