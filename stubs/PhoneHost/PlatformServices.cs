// Stand-in for the Android head's platform services: Firebase analytics (prints each event) and Apple sign-in (not on Android).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PelvoLin.Core.Data.Models;
using PelvoLin.Core.Services.Interfaces;

namespace PhoneHost
{
    /// <summary>
    /// Events only reach the console as "[Analytics]" lines; Apple sign-in reports itself
    /// unavailable and yields a null identity.
    /// </summary>
    public class FirebaseAnalyticsService : IFirebaseAnalyticsService
    {
        public void LogEvent(string eventName)
        {
            Console.WriteLine($"[Analytics] {eventName}");
        }

        public void LogEvent(string eventName, Dictionary<string, string> parameters)
        {
            Console.WriteLine($"[Analytics] {eventName} {string.Join(", ", (parameters ?? new Dictionary<string, string>()).Select(p => p.Key + "=" + p.Value))}".TrimEnd());
        }
    }

    public class AppleSignInService : IAppleSignInService
    {
        public bool IsAvailable => false;

        public Task<Identity> SignInAsync()
        {
            Console.WriteLine("[AppleSignIn] not available on Android");
            return Task.FromResult<Identity>(null);
        }
    }
}
