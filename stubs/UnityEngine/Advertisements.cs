// Stand-in for the rewarded-ad service (UnityEngine.Advertisements): an ad is ready and is watched to
// the end. Only a test's own call sets another answer.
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
        public static bool ready = true;
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady(string placementId) { return ready; }

        public static void Show(string placementId, ShowOptions options)
        {
            Host.Print("Ad " + placementId + ": " + result);
            options.resultCallback(result);
        }
    }
}
