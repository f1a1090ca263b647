/*
 * Sends each named event to Firebase Analytics with no parameters, fetching the instance from the
 * application context on every call.
 */
using Firebase.Analytics;
using ObleNor.Services;

namespace ObleNor.Droid.Services
{
    /// <summary>
    /// Logs analytics events to Firebase.
    /// </summary>
    public class AnalyticsService : IAnalyticsService
    {
        public void LogEvent(string eventName)
        {
            FirebaseAnalytics.GetInstance(Android.App.Application.Context).LogEvent(eventName, null);
        }
    }
}
