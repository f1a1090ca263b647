// Stands in for Firebase.Analytics.FirebaseAnalytics (Xamarin.Firebase.Analytics): keeps the
// logged events for tests instead of sending them.
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Firebase.Analytics
{
    public class FirebaseAnalytics
    {
        private static readonly FirebaseAnalytics Instance = new FirebaseAnalytics();
        private static readonly List<string> Logged = new List<string>();

        public static FirebaseAnalytics GetInstance(Context context)
        {
            return Instance;
        }

        /// <summary>
        /// Only the event name is kept, for StandInDevice.AnalyticsEvents to read; the parameters
        /// are dropped and, unlike Firebase, nothing is sent.
        /// </summary>
        public void LogEvent(string name, Bundle parameters)
        {
            lock (Logged)
            {
                Logged.Add(name);
            }
        }

        internal static IReadOnlyList<string> LoggedEvents
        {
            get
            {
                lock (Logged)
                {
                    return Logged.ToArray();
                }
            }
        }
    }
}
