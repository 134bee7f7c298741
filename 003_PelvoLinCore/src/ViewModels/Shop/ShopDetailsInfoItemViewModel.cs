/*
 * Holds display data for a shop details screen and its weekly opening-hours rows. The details item
 * is a plain property bag whose defaults fill out the layout before real data is assigned:
 * repeated x text, seven zero-time days and three empty facility entries. Each schedule row gets
 * its day name through DayLocaleTranslateHelper and is bolded when it matches the device's current
 * day.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelvoLin.Core.ViewModels.Common;
using PelvoLin.Core.ViewModels.Shop;
using MvvmCross.Binding.Extensions;
using Xamarin.Forms;

namespace PelvoLin.Core.ViewModels.Shop
{
    public class ShopDetailsInfoItemViewModel
    {
        public int Id { get; set; }
        public string Title { get; set; } = "xxxxxxxxxxxx";
        public string SubTitle { get; set; } = "xxxxxxxxxxxx";
        public string Description { get; set; } = "xxxxxxxxxxxx";
        public string Address { get; set; } = "xxxxxxxxxxxx";
        public double Lat { get; set; }
        public double Long { get; set; }
        /// <summary>
        /// The default list runs Monday to Sunday with both times zero, so HasTimeTable is true
        /// until this is replaced.
        /// </summary>
        public IEnumerable<ShopScheduleItemViewModel> TimeTable { get; set; } = new List<ShopScheduleItemViewModel>
        {
            new ShopScheduleItemViewModel(DayOfWeek.Monday, TimeSpan.Zero, TimeSpan.Zero),
            new ShopScheduleItemViewModel(DayOfWeek.Tuesday, TimeSpan.Zero, TimeSpan.Zero),
            new ShopScheduleItemViewModel(DayOfWeek.Wednesday, TimeSpan.Zero, TimeSpan.Zero),
            new ShopScheduleItemViewModel(DayOfWeek.Thursday, TimeSpan.Zero, TimeSpan.Zero),
            new ShopScheduleItemViewModel(DayOfWeek.Friday, TimeSpan.Zero, TimeSpan.Zero),
            new ShopScheduleItemViewModel(DayOfWeek.Saturday, TimeSpan.Zero, TimeSpan.Zero),
            new ShopScheduleItemViewModel(DayOfWeek.Sunday, TimeSpan.Zero, TimeSpan.Zero)
        };
        public string Base64Image { get; set; }
        public bool IsSensorParking { get; set; }
        /// <summary>
        /// A null TimeTable makes Count null, and null &gt; 0 is false, so both a null and an empty
        /// list report no timetable.
        /// </summary>
        public bool HasTimeTable => TimeTable?.Count() > 0;
        public IEnumerable<CommonNameIconItemViewModel> Facilities { get; set; } = new List<CommonNameIconItemViewModel>
        {
            new CommonNameIconItemViewModel(),
            new CommonNameIconItemViewModel(),
            new CommonNameIconItemViewModel()
        };
        public IEnumerable<string> Gallery { get; set; }
        public string Telephone { get; set; }
        /// <summary>
        /// Null, empty and whitespace-only values all count as having no telephone.
        /// </summary>
        public bool HasTelephone => !String.IsNullOrWhiteSpace(Telephone);
        public string Email { get; set; }
        public bool HasImages { get; set; }
        public bool IsBuyWay { get; set; }
    }
    public class ShopScheduleItemViewModel
    {
        public ShopScheduleItemViewModel() { }
        /// <summary>
        /// Compares against DateTime.Now, so the bold row reflects the local day when the row was
        /// built and does not change if the day rolls over later. The parameterless constructor
        /// leaves Day null and FontAttributes at its default.
        /// </summary>
        public ShopScheduleItemViewModel(DayOfWeek day, TimeSpan? from, TimeSpan? to)
        {
            Day = Helpers.DayLocaleTranslateHelper.DayNameToLocale(day);
            From = from;
            To = to;
            FontAttributes = DateTime.Now.DayOfWeek == day ? FontAttributes.Bold : FontAttributes.None;
        }
        public string Day { get; set; }
        public TimeSpan? From { get; set; }
        public TimeSpan? To { get; set; }
        public FontAttributes FontAttributes { get; set; }
        public bool ShowTime { get; set; }
    }
}
