/*
 * Shows one partner's details for the partner id passed as the navigation parameter. Prepare
 * fetches the details, picks the En or El variant of each text by IsEnglishCulture, parses the
 * coordinates, builds a weekly timetable and gathers the gallery photos into CurrentPartner.
 * OpenWebsite opens the partner's website in the browser.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PelvoLin.Core.Data.Models;
using PelvoLin.Core.Services.Interfaces;
using PelvoLin.Core.ViewModels.Common;
using PelvoLin.Core.ViewModels.Shared;
using PelvoLin.Core.ViewModels.Shop;
using PelvoLin.Core.ViewModels.Teldadex;
using MvvmCross.Commands;
using PelvoLin.Api.Dto.Teldadex;
using Xamarin.Essentials;

namespace PelvoLin.Core.ViewModels
{
    public class PartnerDetailsViewModel : BaseViewModel<int>
    {
        /// <summary>
        /// Created up front and filled field by field in Prepare, which never replaces it, so
        /// bindings keep the same instance.
        /// </summary>
        private PartnerDetailsItemViewModel _currentPartner = new PartnerDetailsItemViewModel();
        private IMvxCommand _openWebsite;

        public PartnerDetailsItemViewModel CurrentPartner
        {
            get => _currentPartner;
            set
            {
                if (Equals(_currentPartner, value))
                    return;

                _currentPartner = value;
                RaisePropertyChanged(() => CurrentPartner);
            }
        }

        public IMvxCommand OpenWebsite
        {
            get => _openWebsite;
            set
            {
                if (Equals(_openWebsite, value))
                    return;

                _openWebsite = value;
                RaisePropertyChanged(() => OpenWebsite);
            }
        }

        public PartnerDetailsViewModel()
        {
            OpenWebsite = new MvxCommand(HandleOpenWebsite);
        }

        private async void HandleOpenWebsite()
        {
            try
            {
                // Exceptions from the browser launch are swallowed, so a failed tap has no visible
                // effect.
                await Browser.OpenAsync(CurrentPartner.Website);
            }
            catch (Exception)
            {
                // An unexpected error occured. No browser may be installed on the device.
            }
        }

        public override async void Prepare(int parameter)
        {
            var partnerResult = await TryDataProcessing(x => x.GetTeldadexPartnerDetails(parameter), true, null, false, true);
            // If the call fails, CurrentPartner keeps its default values and nothing else happens
            // here.
            if (partnerResult.Succeeded)
            {
                var result = partnerResult.Result;
                // Each localized text uses its En variant when IsEnglishCulture is true and its El
                // variant otherwise.
                CurrentPartner.City = IsEnglishCulture ? result.City.NameEn : result.City.NameEl;
                CurrentPartner.Email = result.Email;
                CurrentPartner.PartnerTitle = IsEnglishCulture ? result.PartnerTitleEn : result.PartnerTitleEl;
                CurrentPartner.CategoryName = IsEnglishCulture ? result.Category.NameEn : result.Category.NameEl;
                CurrentPartner.Description = IsEnglishCulture ? result.DescriptionEn : result.DescriptionEl;
                CurrentPartner.Address = IsEnglishCulture ? result.AddressEn : result.AddressEl;
                // Blank or missing coordinates become 0; other values are parsed with the
                // invariant culture, so "37.97" reads as 37.97 whatever the device locale.
                CurrentPartner.Latitude = string.IsNullOrWhiteSpace(result.Latitude) ? 0 : Convert.ToDouble(result.Latitude, System.Globalization.CultureInfo.InvariantCulture);
                CurrentPartner.Longitude = string.IsNullOrWhiteSpace(result.Longitude) ? 0 : Convert.ToDouble(result.Longitude, System.Globalization.CultureInfo.InvariantCulture);
                CurrentPartner.Website = result.Website;
                CurrentPartner.Phone = result.Phone;
                CurrentPartner.Image = result.Image;
                CurrentPartner.TimeTable = getTimeTable(result.TimeTable);
                // HasTimeTable is false exactly when getTimeTable returned null for an all-empty
                // week.
                CurrentPartner.HasTimeTable = CurrentPartner.TimeTable != null;
                // HasImages is true when the gallery holds at least one entry; Gallery then lists
                // each entry's GalleryPhoto in order.
                CurrentPartner.HasImages = result.Gallery.Any();
                CurrentPartner.Gallery = result.Gallery.Select(x => x.GalleryPhoto).ToList();
            }
        }

        /// <summary>
        /// Returns null when all seven days are empty. Otherwise it returns one row per day, Monday
        /// through Sunday, with empty days included as given. For example, a week with only
        /// Saturday set yields seven rows, six of them built from empty days.
        /// </summary>
        private List<ShopScheduleItemViewModel> getTimeTable(PelvoLin.Api.Dto.Shop.TimeTableDto timetable)
        {
            if (timetable.Monday.IsEmpty && timetable.Tuesday.IsEmpty && timetable.Thursday.IsEmpty && timetable.Wednesday.IsEmpty && 
                timetable.Friday.IsEmpty && timetable.Saturday.IsEmpty && timetable.Sunday.IsEmpty)
                return null;

            return new List<ShopScheduleItemViewModel>()
            {
                new ShopScheduleItemViewModel(DayOfWeek.Monday, timetable.Monday.From, timetable.Monday.To),
                new ShopScheduleItemViewModel(DayOfWeek.Tuesday, timetable.Tuesday.From, timetable.Tuesday.To),
                new ShopScheduleItemViewModel(DayOfWeek.Wednesday, timetable.Wednesday.From, timetable.Wednesday.To),
                new ShopScheduleItemViewModel(DayOfWeek.Thursday, timetable.Thursday.From, timetable.Thursday.To),
                new ShopScheduleItemViewModel(DayOfWeek.Friday, timetable.Friday.From, timetable.Friday.To),
                new ShopScheduleItemViewModel(DayOfWeek.Saturday, timetable.Saturday.From, timetable.Saturday.To),
                new ShopScheduleItemViewModel(DayOfWeek.Sunday, timetable.Sunday.From, timetable.Sunday.To)
            };
        }
    }
}
