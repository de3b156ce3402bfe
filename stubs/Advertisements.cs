// Stand-in for Unity Ads (UnityEngine.Advertisements): an ad service that is always ready and plays
// each ad at once to its end. No ad is shown.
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
        public static bool IsReady() => true;
        public static bool IsReady(string placementId) => true;
        public static void Show(string placementId) { Show(placementId, new ShowOptions()); }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("ad " + placementId + " played");
            showOptions.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
