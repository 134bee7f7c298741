using System.Collections.Generic;

namespace PelvoLin.Core.Services.Interfaces
{
    /// <summary>
    /// Analytics events; the platform head supplies the implementation.
    /// </summary>
    public interface IFirebaseAnalyticsService
    {
        void LogEvent(string eventName);
        void LogEvent(string eventName, Dictionary<string, string> parameters);
    }
}
