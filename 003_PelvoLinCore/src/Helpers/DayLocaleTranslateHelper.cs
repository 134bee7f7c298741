/*
 * Maps a DayOfWeek value to its day name in the current resource culture, using the Res string
 * table.
 */
using System;
using PelvoLin.Core.Resources;

namespace PelvoLin.Core.Helpers
{
    public class DayLocaleTranslateHelper
    {
        public static string DayNameToLocale(DayOfWeek day)
        {
            switch (day)
            {
                case DayOfWeek.Monday:
                    return Res.MondayText;
                case DayOfWeek.Tuesday:
                    return Res.TuesdayText;
                case DayOfWeek.Wednesday:
                    return Res.WednesdayText;
                case DayOfWeek.Thursday:
                    return Res.ThursdayText;
                case DayOfWeek.Friday:
                    return Res.FridayText;
                case DayOfWeek.Saturday:
                    return Res.SaturdayText;
                case DayOfWeek.Sunday:
                    return Res.SundayText;
                // This branch is reached only by values outside the seven named days, such as
                // (DayOfWeek)7, and yields an empty string, not an exception.
                default:
                    return string.Empty;
            }
        }
    }
}
