/*
 * Holds the state of the info window for a single map pin: loading, identity, texts, coordinates,
 * image, flags and a facility list. Through the AddINotifyPropertyChangedInterface attribute,
 * PropertyChanged.Fody adds notifications to the setters. Each setter first returns early on an
 * unchanged value, comparing strings ordinally and the list with object Equals. Several fields
 * start with fixed non-empty text, and the facility list starts with three empty entries, so the
 * object has content before real data is assigned. PinStatus is the only derived value and is
 * computed on each read from IsSensorParking and IsFree.
 */
using System;
using System.Collections.Generic;
using PelvoLin.Core.Enums;
using PelvoLin.Core.ViewModels.Common;
using PropertyChanged;

namespace PelvoLin.Core.ViewModels.Map
{
    [AddINotifyPropertyChangedInterface]
    public class PinInfoWindowViewModel
    {
        private bool _isLoading;

        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                if (_isLoading == value) return;
                _isLoading = value;
            }
        }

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

        private string _shopId;

        public string ShopId
        {
            get => _shopId;
            set
            {
                if (string.Equals(_shopId, value, StringComparison.Ordinal)) return;
                _shopId = value;
            }
        }

        /// <summary>
        /// Title returns this text until it is assigned; Description and Location start the same
        /// way.
        /// </summary>
        private string _title = "xxxxxxxxxxx";

        public string Title
        {
            get => _title;
            set
            {
                if (string.Equals(_title, value, StringComparison.Ordinal)) return;
                _title = value;
            }
        }

        private string _description = "xxxxxxxxxxx";

        public string Description
        {
            get => _description;
            set
            {
                if (string.Equals(_description, value, StringComparison.Ordinal)) return;
                _description = value;
            }
        }

        private string _location = "xxxxxxxxxxx";

        public string Location
        {
            get => _location;
            set
            {
                if (string.Equals(_location, value, StringComparison.Ordinal)) return;
                _location = value;
            }
        }

        /// <summary>
        /// Coordinates are strings here, unlike the double Lat and Long of PinItemViewModel, so
        /// they are held as text exactly as assigned.
        /// </summary>
        private string _lat;

        public string Lat
        {
            get => _lat;
            set
            {
                if (string.Equals(_lat, value, StringComparison.Ordinal)) return;
                _lat = value;
            }
        }

        private string _long;

        public string Long
        {
            get => _long;
            set
            {
                if (string.Equals(_long, value, StringComparison.Ordinal)) return;
                _long = value;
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

        private bool _isIxsavioOnly;

        public bool IsIxsavioOnly
        {
            get => _isIxsavioOnly;
            set
            {
                if (_isIxsavioOnly == value)
                {
                    return;
                }
                _isIxsavioOnly = value;
            }
        }

        private string _note;

        public string Note
        {
            get => _note;
            set
            {
                if (string.Equals(_note, value, StringComparison.Ordinal)) return;
                _note = value;
            }
        }

        private bool _isFree;

        public bool IsFree
        {
            get => _isFree;
            set
            {
                if (_isFree == value)
                {
                    return;
                }
                _isFree = value;
            }
        }

        private bool _isSensorParking;

        public bool IsSensorParking
        {
            get => _isSensorParking;
            set
            {
                if (_isSensorParking == value)
                {
                    return;
                }
                _isSensorParking = value;
            }
        }

        /// <summary>
        /// Truth table: sensor parking and free gives Free, sensor parking and not free gives
        /// Occupied, and without sensor parking the result is None whatever IsFree holds.
        /// </summary>
        public PinStatusEnum PinStatus =>
            IsSensorParking ? (IsFree ? PinStatusEnum.Free : PinStatusEnum.Occupied) : PinStatusEnum.None;

        /// <summary>
        /// Facilities starts with three entries whose Name and IconBase64 are null.
        /// </summary>
        private IEnumerable<CommonNameIconItemViewModel> _facilities = new List<CommonNameIconItemViewModel>
        {
            new CommonNameIconItemViewModel(),
            new CommonNameIconItemViewModel(),
            new CommonNameIconItemViewModel()
        };

        public IEnumerable<CommonNameIconItemViewModel> Facilities
        {
            get => _facilities;
            set
            {
                // Compares through the getter against the stored sequence; for lists this is
                // reference equality, so a new list with equal items still replaces the old one.
                if (Equals(Facilities, value)) return;
                _facilities = value;
            }
        } 

        /// <summary>
        /// Independent of the other flags; PinStatus does not read it.
        /// </summary>
        private bool _isBuyWay;

        public bool IsBuyWay
        {
            get => _isBuyWay;
            set
            {
                if (_isBuyWay == value)
                {
                    return;
                }
                _isBuyWay = value;
            }
        }
    }
}
