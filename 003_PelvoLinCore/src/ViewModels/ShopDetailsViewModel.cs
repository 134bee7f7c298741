/*
 * Shows one shop or parking location opened from a map pin. Prepare loads the pin from the local
 * database. Sensor-parking pins are built from that local data with a fixed parking facility and
 * image. Other shops are fetched in full from the data service and mapped, with English or Greek
 * text chosen by IsEnglishCulture. The commands then act on CurrentShopDetails: map directions, a
 * phone call, opening Buyway, and a report flow where GoReportProblem shows a dialog and
 * SubmitReport sends the report and hides it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

using MvvmCross.Commands;
using MvvmCross.ViewModels;
using Xamarin.Essentials;

using PelvoLin.Api.Dto.Shop;
using PelvoLin.Core.Assets;
using PelvoLin.Core.Data.Models;
using PelvoLin.Core.Enums;
using PelvoLin.Core.Helpers;
using PelvoLin.Core.ViewModels.Common;
using PelvoLin.Core.ViewModels.Map;
using PelvoLin.Core.ViewModels.Shared;
using PelvoLin.Core.ViewModels.Shop;

namespace PelvoLin.Core.ViewModels
{
    public class ShopDetailsViewModel : BaseViewModel<PinInfoWindowViewModel>
    {
        #region fields

        IMvxCommand goOpenGoogleMaps;
        IMvxCommand goOpenTelephone;
        IMvxCommand goReportProblem;
        IMvxCommand submitReport;
        IMvxCommand goToBuyway;
        /// <summary>
        /// Both report fields start as empty strings and are never reset here, so reopening the
        /// dialog shows the last submitted text.
        /// </summary>
        string reportTitle = string.Empty;
        string reportDescription = string.Empty;
        /// <summary>
        /// Starts as an empty item because Prepare is async void and fills this in only after its
        /// awaits complete; until then bindings and commands read this placeholder instead of null.
        /// </summary>
        ShopDetailsInfoItemViewModel currentShopDetails = new ShopDetailsInfoItemViewModel();

        #endregion


        #region properties

        public IMvxCommand GoOpenGoogleMaps
        {
            get => goOpenGoogleMaps;
            set
            {
                if (goOpenGoogleMaps == value)
                    return;
                goOpenGoogleMaps = value;
                RaisePropertyChanged(() => GoOpenGoogleMaps);
            }
        }

        public IMvxCommand GoOpenTelephone
        {
            get => goOpenTelephone;
            set
            {
                if (goOpenTelephone == value)
                    return;
                goOpenTelephone = value;
                RaisePropertyChanged(() => GoOpenTelephone);
            }
        }

        public IMvxCommand GoReportProblem
        {
            get => goReportProblem;
            set
            {
                if (goReportProblem == value)
                    return;
                goReportProblem = value;
                RaisePropertyChanged(() => GoReportProblem);
            }
        }

        public IMvxCommand SubmitReport
        {
            get => submitReport;
            set
            {
                if (submitReport == value)
                    return;
                submitReport = value;
                RaisePropertyChanged(() => SubmitReport);
            }
        }

        public IMvxCommand GoToBuyway
        {
            get => goToBuyway;
            set
            {
                if (goToBuyway == value)
                    return;
                goToBuyway = value;
                RaisePropertyChanged(() => GoToBuyway);
            }
        }

        /// <summary>
        /// Controls the report dialog: GoReportProblem sets it true, and it goes false once a
        /// submission has been sent.
        /// </summary>
        bool showReportProblem;

        public bool ShowReportProblem
        {
            get => showReportProblem;
            set
            {
                if (showReportProblem == value) return;
                showReportProblem = value;
                RaisePropertyChanged(() => ShowReportProblem);
            }
        }

        public string ReportTitle
        {
            get => reportTitle;

            set
            {
                if (string.Equals(reportTitle, value, System.StringComparison.Ordinal))
                    return;
                reportTitle = value;
                RaisePropertyChanged(() => ReportTitle);
            }
        }

        public string ReportDescription
        {
            get => reportDescription;

            set
            {
                if (string.Equals(reportDescription, value, System.StringComparison.Ordinal))
                    return;
                reportDescription = value;
                RaisePropertyChanged(() => ReportDescription);
            }
        }

        public ShopDetailsInfoItemViewModel CurrentShopDetails
        {
            get => currentShopDetails;
            set
            {
                if (currentShopDetails == value)
                    return;
                currentShopDetails = value;
                RaisePropertyChanged(() => CurrentShopDetails);
            }
        }

		#endregion

		public ShopDetailsViewModel()
		{
            GoOpenGoogleMaps = new MvxCommand(HandleOpenGoogleMaps);
            GoOpenTelephone = new MvxCommand(PlacePhoneCall);
            GoReportProblem = new MvxCommand(HandleOpenReportProblemDialog);
            // Opens Buyway through a static helper, with no shop data passed in.
            GoToBuyway = new MvxCommand(CommonHelpers.OpenBuyWay);
            SubmitReport = new MvxCommand(HandleReportSubmition);
        }

        public void HandleOpenReportProblemDialog()
        {
            ShowReportProblem = true;
        }

        /// <summary>
        /// A blank description returns silently with no alert and leaves the dialog open, while a
        /// blank title is allowed. The dialog closes after the call whether or not the call
        /// succeeded.
        /// </summary>
        public async void HandleReportSubmition()
        {
            if (string.IsNullOrWhiteSpace(ReportDescription))
                return;

            // CurrentShopDetails.Id holds the pin's Id from Prepare, not the ShopId used to load
            // the shop.
            var resultReport = await TryDataProcessing(async x => await x.ReportShop(CurrentShopDetails.Id, CurrentShopDetails.Title, ReportTitle, ReportDescription));

            ShowReportProblem = false;
        }

        /// <summary>
        /// Blank numbers are skipped. Any exception from PhoneDialer.Open, including
        /// unsupported-feature ones, is caught and ignored, so the command never throws and gives
        /// the user no feedback. Sensor-parking items set no Telephone, so this does nothing for
        /// them.
        /// </summary>
        public void PlacePhoneCall()
        {
            if (string.IsNullOrWhiteSpace(CurrentShopDetails.Telephone))
                return;

            try
            {
                PhoneDialer.Open(CurrentShopDetails.Telephone);
            }
            catch (System.ArgumentNullException)
            {
            }
            catch (FeatureNotSupportedException)
            {
            }
            catch (System.Exception)
            {
            }

        }

        /// <summary>
        /// Logs the directions event before handing coordinates and title to the map helper; Lat
        /// and Long are 0 when Prepare found no coordinate text.
        /// </summary>
        async void HandleOpenGoogleMaps()
        {
            logFirebaseEvent(FirebaseEventStatus.FirebaseEventTypes.pressdDirectionsButton);
            CommonHelpers.OpenMap(lat: CurrentShopDetails.Lat, lng: CurrentShopDetails.Long, title: CurrentShopDetails.Title);
        }

        public override async void Prepare(PinInfoWindowViewModel parameter)
        {
            // The local pin, looked up by ShopId, decides which of the two branches builds
            // CurrentShopDetails.
            var localShop = await LocalDb.GetShopPinEntity(parameter.ShopId);

            if (localShop.IsSensorParking)
            {
                logFirebaseEvent(FirebaseEventStatus.FirebaseEventTypes.pressedLocationDetails);
                // Built only from local data, with no network call. Address is longitude first,
                // then latitude: Longitude "23.7" and Latitude "37.9" give "23.7,37.9".
                // Coordinates are parsed with the invariant culture, so "37.9" means 37.9 on any
                // device; blank text gives 0. TimeTable is null, and Telephone and IsBuyWay keep
                // their defaults.
                CurrentShopDetails = new ShopDetailsInfoItemViewModel
                {
                    Id = parameter.Id,
                    IsSensorParking = true,
                    Title = IsEnglishCulture ? localShop.ShopTitleEn : localShop.ShopTitleEl,
                    Address = localShop.Longitude + "," + localShop.Latitude,
                    Description = "",
                    TimeTable = null,
                    Facilities = new List<CommonNameIconItemViewModel>()
                            {
                                new CommonNameIconItemViewModel
                                {
                                    // A single fixed parking facility, with its name picked from
                                    // English or Greek literals by IsEnglishCulture.
                                    IconBase64 = Base64Images.ParkingFacilityImage,
                                    Name = IsEnglishCulture?"Parking":"Χώρος Στάθμευσης"
                                }
                            },
                    Base64Image = Base64Images.ParkingImage,
                    Lat = string.IsNullOrWhiteSpace(localShop.Latitude) ? 0 : System.Convert.ToDouble(localShop.Latitude, System.Globalization.CultureInfo.InvariantCulture),
                    Long = string.IsNullOrWhiteSpace(localShop.Longitude) ? 0 : System.Convert.ToDouble(localShop.Longitude, System.Globalization.CultureInfo.InvariantCulture),
                };
            }
            else
            {
                // On failure nothing is assigned and no event is logged, so the screen keeps the
                // empty placeholder item.
                var getShopResult = await TryDataProcessing(async x => await x.GetShopFullDetails(parameter.ShopId), true, showLoading: true);

                if (getShopResult.Succeeded)
                {
                    logFirebaseEvent(FirebaseEventStatus.FirebaseEventTypes.pressedLocationDetails);
                    var shopDetails = getShopResult.Result;

                    // Each localized field takes the En or El DTO member according to
                    // IsEnglishCulture. HasImages mirrors whether Gallery has any entries, and
                    // IsBuyWay comes from the pin parameter only in this branch.
                    CurrentShopDetails = new ShopDetailsInfoItemViewModel
                    {
                        Id = parameter.Id,
                        Title = IsEnglishCulture ? shopDetails.ShopTitle_En : shopDetails.ShopTitle_El,
                        Address = IsEnglishCulture ? shopDetails.AddressEn : shopDetails.AddressEl,
                        Description = IsEnglishCulture ? shopDetails.DescriptionEn : shopDetails.DescriptionEl,
                        TimeTable = getTimeTable(shopDetails.TimeTable),
                        Facilities = shopDetails.Facilities.Select(x => new CommonNameIconItemViewModel() { Name = IsEnglishCulture ? x.FacilityName_En : x.FacilityName_El, IconBase64 = x.FacilityImage }).ToList(),
                        Telephone = shopDetails.Phone,
                        Email = shopDetails.Email,
                        Base64Image = shopDetails.ShopImage,
                        HasImages = shopDetails.Gallery.Any(),
                        Gallery = shopDetails.Gallery.Select(x => x.GalleryPhoto).ToList(),
                        Lat = string.IsNullOrWhiteSpace(shopDetails.Latitute) ? 0 : System.Convert.ToDouble(shopDetails.Latitute, System.Globalization.CultureInfo.InvariantCulture),
                        Long = string.IsNullOrWhiteSpace(shopDetails.Longitude) ? 0 : System.Convert.ToDouble(shopDetails.Longitude, System.Globalization.CultureInfo.InvariantCulture),
                        IsBuyWay = parameter.IsBuyWay,
                    };
                }
            }
        }

        /// <summary>
        /// Returns null when all seven days are empty, otherwise all seven days in Monday-to-Sunday
        /// order, empty days included. Example: a timetable with only Monday hours yields seven
        /// entries, six of them for empty days.
        /// </summary>
        List<ShopScheduleItemViewModel> getTimeTable(TimeTableDto timetable)
        {
            if (!(timetable.Monday.IsEmpty && timetable.Tuesday.IsEmpty && timetable.Thursday.IsEmpty && timetable.Wednesday.IsEmpty && timetable.Friday.IsEmpty && timetable.Saturday.IsEmpty && timetable.Sunday.IsEmpty))
            {
                return new List<ShopScheduleItemViewModel>()
                {
                    new ShopScheduleItemViewModel(System.DayOfWeek.Monday,timetable.Monday.From,timetable.Monday.To),
                    new ShopScheduleItemViewModel(System.DayOfWeek.Tuesday,timetable.Tuesday.From,timetable.Tuesday.To),
                    new ShopScheduleItemViewModel(System.DayOfWeek.Wednesday,timetable.Wednesday.From,timetable.Wednesday.To),
                    new ShopScheduleItemViewModel(System.DayOfWeek.Thursday,timetable.Thursday.From,timetable.Thursday.To),
                    new ShopScheduleItemViewModel(System.DayOfWeek.Friday,timetable.Friday.From,timetable.Friday.To),
                    new ShopScheduleItemViewModel(System.DayOfWeek.Saturday,timetable.Saturday.From,timetable.Saturday.To),
                    new ShopScheduleItemViewModel(System.DayOfWeek.Sunday,timetable.Sunday.From,timetable.Sunday.To),
                };
            }
            // Null, not an empty list, marks a shop with no schedule, matching the sensor-parking
            // branch.
            return null;
        }
    }
}
