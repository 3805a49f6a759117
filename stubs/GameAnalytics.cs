// Stand-in for the GameAnalytics SDK (GameAnalyticsSDK): a design event is written to the log.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Debug.Log("GameAnalytics: " + eventName + " " + eventValue);
        }
    }
}
