/*
 * Holds the state of one partner's detail view: contact texts, coordinates, notes, a weekly
 * timetable, image, website and gallery. Through its attribute, PropertyChanged.Fody adds change
 * notifications to the setters. Each setter returns early on an unchanged value: strings compare
 * ordinally, doubles exactly and sequences with object Equals. Most text fields start with a fixed
 * non-empty string, so HasEmail, HasPhone and HasWebsite are true until their source is set to
 * null, empty or whitespace. HasTimeTable and HasImages are stored flags, set independently of
 * TimeTable and Gallery.
 */
using System;
using System.Collections.Generic;
using PelvoLin.Core.ViewModels.Shop;
using PropertyChanged;

namespace PelvoLin.Core.ViewModels.Teldadex
{
    [AddINotifyPropertyChangedInterface]
    public class PartnerDetailsItemViewModel
    {
        private int _id;

        public int Id
        {
            get => _id;
            set
            {
                if (_id == value) return;
                _id = value;
            }
        }

        /// <summary>
        /// PartnerTitle returns this value until it is assigned; the other fields with the same
        /// initial value behave alike.
        /// </summary>
        private string _partnerTitle = "xxxxxxxxxxxx";

        public string PartnerTitle
        {
            get => _partnerTitle;
            set
            {
                if (string.Equals(_partnerTitle, value, StringComparison.Ordinal)) return;
                _partnerTitle = value;
            }
        }

        private string _description = "xxxxxxxxxxxx";

        public string Description
        {
            get => _description;
            set
            {
                if (string.Equals(_description, value, StringComparison.Ordinal)) return;
                _description = value;
            }
        }

        private string _categoryName = "xxxxxxxxxxxx";

        public string CategoryName
        {
            get => _categoryName;
            set
            {
                if (string.Equals(_categoryName, value, StringComparison.Ordinal)) return;
                _categoryName = value;
            }
        }

        private string _address = "xxxxxxxxxxxx";

        public string Address
        {
            get => _address;
            set
            {
                if (string.Equals(_address, value, StringComparison.Ordinal)) return;
                _address = value;
            }
        }

        private string _city = "xxxxxxxxxxxx";

        public string City
        {
            get => _city;
            set
            {
                if (string.Equals(_city, value, StringComparison.Ordinal)) return;
                _city = value;
            }
        }

        private double _latitude;

        public double Latitude
        {
            get => _latitude;
            set
            {
                // Exact double comparison; NaN never equals itself, so assigning NaN over NaN is
                // not skipped.
                if (_latitude == value)
                {
                    return;
                }
                _latitude = value;
            }
        }

        private double _longitude;

        public double Longitude
        {
            get => _longitude;
            set
            {
                if (_longitude == value)
                {
                    return;
                }
                _longitude = value;
            }
        }

        private string _phone = "xxxxxxxxxxxx";

        public string Phone
        {
            get => _phone;
            set
            {
                if (string.Equals(_phone, value, StringComparison.Ordinal)) return;
                _phone = value;
            }
        }

        /// <summary>
        /// Computed on each read; for example, Email "  " gives false and Email "a" gives true.
        /// </summary>
        public bool HasEmail => !string.IsNullOrWhiteSpace(Email);

        public bool HasPhone => !string.IsNullOrWhiteSpace(Phone);

        /// <summary>
        /// Website is declared further down and also starts non-empty, so this is true by default.
        /// </summary>
        public bool HasWebsite => !string.IsNullOrWhiteSpace(Website);

        private string _email = "xxxxxxxxxxxx";

        public string Email
        {
            get => _email;
            set
            {
                if (string.Equals(_email, value, StringComparison.Ordinal)) return;
                _email = value;
            }
        }

        /// <summary>
        /// Unlike most text fields, Notes starts null.
        /// </summary>
        private string _notes;

        public string Notes
        {
            get => _notes;
            set
            {
                if (string.Equals(_notes, value, StringComparison.Ordinal)) return;
                _notes = value;
            }
        }

        /// <summary>
        /// Not derived from TimeTable; it stays false, even though TimeTable starts with seven
        /// entries, until it is set.
        /// </summary>
        private bool _hasTimeTable;

        public bool HasTimeTable
        {
            get => _hasTimeTable;
            set
            {
                if (_hasTimeTable == value)
                {
                    return;
                }
                _hasTimeTable = value;
            }
        }

        /// <summary>
        /// One entry per day, Monday through Sunday, each built with TimeSpan.Zero for both time
        /// arguments, so TimeTable is never empty before assignment.
        /// </summary>
        private IEnumerable<ShopScheduleItemViewModel> _timeTable = new List<ShopScheduleItemViewModel>
        {
            new ShopScheduleItemViewModel(DayOfWeek.Monday, TimeSpan.Zero, TimeSpan.Zero),
            new ShopScheduleItemViewModel(DayOfWeek.Tuesday, TimeSpan.Zero, TimeSpan.Zero),
            new ShopScheduleItemViewModel(DayOfWeek.Wednesday, TimeSpan.Zero, TimeSpan.Zero),
            new ShopScheduleItemViewModel(DayOfWeek.Thursday, TimeSpan.Zero, TimeSpan.Zero),
            new ShopScheduleItemViewModel(DayOfWeek.Friday, TimeSpan.Zero, TimeSpan.Zero),
            new ShopScheduleItemViewModel(DayOfWeek.Saturday, TimeSpan.Zero, TimeSpan.Zero),
            new ShopScheduleItemViewModel(DayOfWeek.Sunday, TimeSpan.Zero, TimeSpan.Zero)
        };

        public IEnumerable<ShopScheduleItemViewModel> TimeTable
        {
            get => _timeTable;
            set
            {
                // Compares via the getter; lists compare by reference, so a new list with equal
                // items replaces the old one.
                if (Equals(TimeTable, value)) return;
                _timeTable = value;
            }
        }

        private string _image;

        public string Image
        {
            get => _image;
            set
            {
                if (string.Equals(_image, value, StringComparison.Ordinal)) return;
                _image = value;
            }
        }

        private string _website = "xxxxxxxxxxxx";

        public string Website
        {
            get => _website;
            set
            {
                if (string.Equals(_website, value, StringComparison.Ordinal)) return;
                _website = value;
            }
        }
        
        
        /// <summary>
        /// Starts null, so a reader of Gallery must allow for null until it is assigned.
        /// </summary>
        private IEnumerable<string> _gallery;

        public IEnumerable<string> Gallery
        {
            get => _gallery;
            set
            {
                if (Equals(Gallery, value)) return;
                _gallery = value;
            }
        }

        /// <summary>
        /// Set separately from Gallery; assigning Gallery does not change it.
        /// </summary>
        private bool _hasImages;

        public bool HasImages
        {
            get => _hasImages;
            set
            {
                if (_hasImages == value)
                {
                    return;
                }
                _hasImages = value;
            }
        }
    }
}
