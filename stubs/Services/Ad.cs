// Stands in for the AMEvents ad network (AMEvents.Ad): banners are never disabled by the network,
// interstitials show and close at once (a line is logged for each), a rewarded video is always
// ready and, when shown, plays through at once: Impression, Success, Closed.
using System;

namespace AMEvents
{
    public static class Ad
    {
        // Reward granted for one watched video.
        const int VideoReward = 1;

        public static void OnCrossClicked() { }

        public static class Banner
        {
            public static bool IsAdDisabled() => false;
        }

        public static class Interstitial
        {
            public static void Show() => UnityEngine.Debug.Log("Ad.Interstitial.Show");
        }

        public static class RewardedVideo
        {
            public static event Action Ready;
            public static event Action Closed;
            public static event Action<int> Success;
            public static event Action Impression;

            public static bool IsReady() => true;

            public static void Show()
            {
                Impression?.Invoke();
                Success?.Invoke(VideoReward);
                Closed?.Invoke();
            }
        }
    }
}
