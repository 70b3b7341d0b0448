/*
 * Sends a named custom event to Unity Analytics, without parameters.
 */
namespace com.ralvetro.services.Analytics {

    public static class AnalyticsService {
        public static void Report(string eventName) {
            UnityEngine.Analytics.Analytics.CustomEvent(eventName);
        }
    }
}
