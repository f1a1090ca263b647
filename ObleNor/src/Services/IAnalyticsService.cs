namespace ObleNor.Services
{
    /// <summary>
    /// Logs an analytics event; given by the platform module.
    /// </summary>
    public interface IAnalyticsService
    {
        void LogEvent(string eventName);
    }
}
