// Stand-in for Unity Ads: ready once initialized; the host chooses the next ad's outcome.
using System;

namespace UnityEngine.Advertisements;

public enum ShowResult {
    Failed,
    Skipped,
    Finished
}

public class ShowOptions {
    public Action<ShowResult> resultCallback;
}

public static class Advertisement {
    private static bool initialized;

    // The outcome of the next ad shown; Finished after each one.
    public static ShowResult nextResult = ShowResult.Finished;

    public static void Initialize (string appId, bool testMode) {
        initialized = true;
    }

    public static bool isReady () => initialized;
    public static bool isReady (string zoneId) => initialized;

    public static void Show (string zoneId, ShowOptions options) {
        ShowResult result = nextResult;
        nextResult = ShowResult.Finished;
        options?.resultCallback?.Invoke(result);
    }
}
