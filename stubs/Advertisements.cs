// Stands in for Unity Ads (UnityEngine.Advertisements): no ad network here, so ads are not supported and Show answers Failed.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isSupported => false;

        public static void Show(string placementId, ShowOptions options)
        {
            Debug.Log("Unity Ads: Show");
            options.resultCallback(ShowResult.Failed);
        }
    }
}
