/*
 * Picks and applies one culture for the whole app. SetupCulture tries the requested name, then the
 * device UI language, then "en-gb", applying each through SetupLocale until one succeeds, and
 * returns a supported locale code. SetupLocale is the only place that changes thread cultures,
 * Res.Culture and the remembered _currentGlobalLocale, and it changes them only when a CultureInfo
 * can be built. GetCurrentCulture reads that remembered value, so it reflects the last successful
 * SetupLocale rather than what SetupCulture returned.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using PelvoLin.Core.Resources;
using PelvoLin.Core.Services.Interfaces;
using MvvmCross.Plugin.Messenger;

namespace PelvoLin.Core.Services
{
    public class CultureService : ICultureService
    {
        public const string DefaultLocale = "en-gb";
        /// <summary>
        /// Checked with Linq Contains, which is case-sensitive, so "EN-GB" or "en" count as
        /// unsupported.
        /// </summary>
        private static readonly string[] SupportedLocales = { "el", "en-gb" };
        private string _currentGlobalLocale;

        public CultureService()
        {
            
        }

        /// <summary>
        /// Worked example: with a null culture on an English device, GetSystemLocale gives "en" and
        /// SetupLocale("en") applies neutral English. Because "en" is not in SupportedLocales,
        /// "en-gb" is returned while _currentGlobalLocale holds "en".
        /// </summary>
        public string SetupCulture(string culture = null)
        {
            var locale = culture;
            try
            {
                if (culture == null || !SetupLocale(culture))
                {
                    // Reads CurrentUICulture, which an earlier successful SetupLocale has already
                    // replaced, so after a first setup this fallback yields the previously applied
                    // language rather than the device one.
                    locale = GetSystemLocale();

                    if (!SetupLocale(locale))
                    {
                        SetupLocale(DefaultLocale);
                        locale = DefaultLocale;
                    }
                }
            }
            catch
            {
                // An exception escaping the chain leaves the last applied culture in place and
                // returns the default code.
                locale = DefaultLocale;
            }

            return SupportedLocales.Contains(locale) ? locale : DefaultLocale;
        }

        protected bool SetupLocale(string locale)
        {
            try
            {
                // If this constructor throws, none of the assignments below run and false is
                // returned, so a failed call changes nothing.
                var cultureInfo = new CultureInfo(locale);

                Thread.CurrentThread.CurrentCulture = cultureInfo;
                Thread.CurrentThread.CurrentUICulture = cultureInfo;

                // Setting the defaults too makes threads created later start in this culture, not
                // only the calling thread.
                CultureInfo.DefaultThreadCurrentCulture = cultureInfo;
                CultureInfo.DefaultThreadCurrentUICulture = cultureInfo;

                Res.Culture = cultureInfo;
                // Stores the name as passed, e.g. "en", not a normalised culture name.
                _currentGlobalLocale = locale;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return false;
            }

            return true;
        }

        public string GetCurrentCulture()
        {
            string locale;
            
            // If SetupLocale has never succeeded, "en-gb" is returned and remembered, but no
            // culture is actually applied.
            if (_currentGlobalLocale != null)
            {
                locale = _currentGlobalLocale;
            }
            else
            {
                locale = DefaultLocale;
                _currentGlobalLocale = locale;
            }
            
            return locale;
        }

        public string GetSystemLocale()
        {
            return CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
        }
    }
}
