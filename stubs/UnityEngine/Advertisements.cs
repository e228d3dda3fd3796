// Stand-in for Unity Ads (UnityEngine.Advertisements): the rewarded ad is always ready, plays for a second of simulated time and ends Finished.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        private const float AdLength = 1f;

        public static bool IsReady(string placementId) => true;

        public static void Show(string placementId, ShowOptions options)
        {
            float left = AdLength;
            void Tick()
            {
                left -= Time.deltaTime;
                if (left > 1e-4f) EngineHost.Post(Tick);
                else options?.resultCallback?.Invoke(ShowResult.Finished);
            }
            EngineHost.Post(Tick);
        }
    }
}
