// Stand-in for the Unity Ads service (not its code): no ad is shown. Show answers at once through
// the callback with how the ad ended.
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
        static bool initialized;

        /// <summary>How the next ad ends (the example's `ad` command sets it); back to Finished after one show.</summary>
        public static ShowResult NextResult = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode) => initialized = true;

        public static void Show(string placementId, ShowOptions showOptions)
        {
            var result = initialized ? NextResult : ShowResult.Failed;
            NextResult = ShowResult.Finished;
            showOptions.resultCallback?.Invoke(result);
        }
    }
}
