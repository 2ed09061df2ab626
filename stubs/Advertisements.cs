// Stand-in for the engine's own ad service (UnityEngine.Advertisements). No ad network is reached:
// ads are ready once the service is initialised, and each ad that shows prints one line on
// standard output.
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
        /// <summary>The stand-in's switches, set only by tests: no ad is ready, and the result a video reports.</summary>
        public static bool NoFill;
        public static ShowResult NextResult = ShowResult.Finished;

        public static bool isShowing { get { return false; } }

        public static void Initialize(string gameId, bool testMode) { initialized = true; }
        public static bool isReady() { return initialized && !NoFill; }
        public static bool IsReady(string zoneId) { return isReady(); }

        public static void Show()
        {
            if (isReady()) Console.WriteLine("ad: engine ad service video shown");
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            if (!isReady()) return;
            Console.WriteLine("ad: engine ad service rewarded video shown");
            if (options != null && options.resultCallback != null) options.resultCallback(NextResult);
        }

        internal static void Reset()
        {
            initialized = false;
            NoFill = false;
            NextResult = ShowResult.Finished;
        }
    }
}
