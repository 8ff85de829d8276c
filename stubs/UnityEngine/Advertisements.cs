// A stand-in for Unity Ads: each call prints what it does, and a rewarded video reports its result
// at once.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>What the videos report: the host's "ad" command and the tests set it.</summary>
        public static ShowResult result = ShowResult.Finished;

        public static void Load(string placementId) { Debug.Log("Ad loaded: " + placementId); }

        public static void Show(string placementId) { Debug.Log("Ad shown: " + placementId); }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Ad shown: " + placementId + ", " + result);
            showOptions.resultCallback(result);
        }

        public static class Banner
        {
            public static void Show(string placementId) { Debug.Log("Banner shown: " + placementId); }
            public static void Hide() { Debug.Log("Banner hidden"); }
        }
    }
}
