// Stand-in for the Unity Ads service (UnityEngine.Advertisements): it shows nothing and reaches no
// network; it counts what it was asked to show, and reports a rewarded video as watched to the end.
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
        public static int shown;

        public static void Show() => shown++;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            shown++;
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
