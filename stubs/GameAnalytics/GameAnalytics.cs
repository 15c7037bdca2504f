// Stand-in for the GameAnalytics analytics SDK (not served by any registry): Initialize and the design events GAManager sends, printed.
using System;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void Initialize()
        {
            Console.WriteLine("[GameAnalytics] initialized");
        }

        public static void NewDesignEvent(string eventName)
        {
            Console.WriteLine("[GameAnalytics] design event: " + eventName);
        }
    }
}
