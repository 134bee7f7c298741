/*
 * Reads app content and shop-pin update times through the persistence service. App content is held
 * as JSON under its own key. The local pin update time is a separate string, written and parsed in
 * the invariant culture.
 */
using PelvoLin.Core.Data.Models;
using PelvoLin.Core.Enums;
using PelvoLin.Core.Persistence;
using PelvoLin.Core.Services.Interfaces;
using System;
using System.Globalization;
using System.Text.Json;

namespace PelvoLin.Core.Services
{
    internal class PreferencesService : IPreferencesService
    {
        private readonly IPersistenceService _persistence;

        public PreferencesService(IPersistenceService persistence)
        {
            _persistence = persistence;
        }

        public AppContent GetAppContent()
        {
            // There is no catch here, so a missing or unreadable stored value throws to the
            // caller.
            var content = _persistence.DeserializeAndGetValue<AppContent>(PersistenceKeys.AppContent);
            return content;
        }

        public DateTime ShopPinsLastUpdated()
        {
            // Any failure, including missing content, yields DateTime.MinValue, which is earlier
            // than any real timestamp.
            try
            {
                return _persistence.DeserializeAndGetValue<AppContent>(PersistenceKeys.AppContent).ShopPinsLastUpdated;
            } catch (Exception _)
            {
                return DateTime.MinValue;
            }
        }

        public void SetLocalShopPinsLastUpdated(DateTime time)
        {
            // Stored in the invariant format, so a change of app language reads it back unchanged.
            _persistence.SetValue(PersistenceKeys.SetLocalShopPinsLastUpdated, time.ToString(CultureInfo.InvariantCulture));
        }

        public DateTime? GetLocalShopPinsLastUpdated()
        {
            var dateTimeString = _persistence.GetValue<string>(PersistenceKeys.SetLocalShopPinsLastUpdated);

            if (dateTimeString == null)
                return null;

            // The TryParse result is ignored. Unparsable text leaves parsedDate at
            // default(DateTime), so this returns DateTime.MinValue rather than null.
            DateTime.TryParse(dateTimeString, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedDate);

            return parsedDate;
        }
    }
}
