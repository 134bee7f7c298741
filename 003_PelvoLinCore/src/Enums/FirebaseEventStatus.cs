/*
 * Holds the set of event names as an enum and turns a member into a string.
 */
using System;

namespace PelvoLin.Core.Enums
{
    public class FirebaseEventStatus
    {
        public enum FirebaseEventTypes
        {
            login,
            adBannerClick,
            ableCardApplyFirst,
            ableCardApplySecond,
            pressedLocationDetails,
            contactUsSent,
            pressdDirectionsButton,
            accountDelete
        }
        
        public static string convertEnumToString(FirebaseEventTypes type)
        {
            // Convert.ToString on an enum value yields the member's name, so
            // FirebaseEventTypes.login becomes "login" and the spelling of each member is the
            // resulting string.
            return Convert.ToString(type);
        }
    }
}
