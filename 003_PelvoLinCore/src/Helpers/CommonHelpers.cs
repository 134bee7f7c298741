/*
 * Opens external map and store apps from the current platform. OpenMap branches on
 * Device.RuntimePlatform: Android goes through the Essentials Map API with a named location, iOS
 * opens a Google Maps web link, and any other platform does nothing. OpenBuyWay picks a store link
 * per platform and falls back to an alert when no handler can open it. Both public methods are
 * async void, so callers cannot await them or see their failures.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;
using Acr.UserDialogs;
using PelvoLin.Core.Resources;
using Xamarin.Forms;
using Xamarin.Essentials;

namespace PelvoLin.Core.Helpers
{
    public class CommonHelpers
    {
        public static async void OpenMap(double lat, double lng, string title)
        {
            // Any exception from either launch path is swallowed here, so a failed map launch
            // stays silent.
            try
            {
                if (Device.RuntimePlatform == "Android")
                {
                    await OpenMaps(lat, lng, title);
                }
                else if (Device.RuntimePlatform == "iOS")
                {
                    // double.ToString uses the current culture, which may write a comma decimal
                    // separator. Replacing it keeps the query numeric, so 37,98 becomes 37.98.
                    var latStr = lat.ToString().Replace(",", ".");
                    var lngStr = lng.ToString().Replace(",", ".");
                    // %2C is the URL-encoded comma that separates the latitude from the longitude
                    // in the q parameter.
                    await Launcher.OpenAsync("https://www.google.com/maps?q=" + latStr + "%2C" + lngStr);
                }
            }
            catch
            {
            }
        }
        
        private static async Task OpenMaps(double lat, double lng, string title)
        {
            await Map.OpenAsync(new Location()
            {
                Latitude = Convert.ToDouble(lat, CultureInfo.InvariantCulture),
                Longitude = Convert.ToDouble(lng, CultureInfo.InvariantCulture)
            }, new MapLaunchOptions {Name = title });
        }

        private static async Task<bool> CanOpenGoogleMaps()
        {
            return await Launcher.CanOpenAsync("comgooglemaps-x-callback://");
        }

        public static async void OpenBuyWay()
        {
            // Android gets a market: link to the Play Store page, and every other platform gets an
            // App Store web link.
            string storeURL = Device.RuntimePlatform == "Android" ? "market://details?id=com.crm.app.v5.buyway" : "https://itunes.apple.com/app/buyway365/1524423967";
            // If no app can handle the link, the user sees a localized alert instead of the store
            // page.
            if(await Launcher.CanOpenAsync(storeURL))
            {
                await Launcher.OpenAsync(storeURL);
            }
            else
            {
                await UserDialogs.Instance.AlertAsync(Res.BuyWayAppOpenErrorMessage,Res.BuyWayAppOpenErrorTitle, Res.OkText);    
            }
        }
    }
}
