/*
 * Holds the display data of one selectable list entry: flags, ids, an offers string and a separate
 * offers sequence. Each setter stores a value only when it differs from the current one, using
 * ordinal comparison for strings and object Equals for the sequence. The
 * AddINotifyPropertyChangedInterface attribute has PropertyChanged.Fody weave change notifications
 * into these setters. Offers and SplitedOffers are set independently, and nothing here derives one
 * from the other.
 */
using System;
using System.Collections;
using PropertyChanged;

namespace PelvoLin.Core.ViewModels.AbleCard
{
    [AddINotifyPropertyChangedInterface]
    public class AbleCardDetailsItemViewModel : CommonSelectableListItemViewModel
    {
        /// <summary>
        /// Read by AbleCardOfferItemViewModel.IsAbleCard, which is its negation.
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

        private string _offerTypeImage;
        public string OfferTypeImage
        {
            get => _offerTypeImage;
            set
            {
                if (string.Equals(_offerTypeImage, value, StringComparison.Ordinal)) return;
                _offerTypeImage = value;
            }
        }

        private int _cityId;
        public int CityId
        {
            get => _cityId;
            set
            {
                if (_cityId == value)
                {
                    return;
                }
                _cityId = value;
            }
        }

        private int _categoryId;
        public int CategoryId
        {
            get => _categoryId;
            set
            {
                if (_categoryId == value)
                {
                    return;
                }
                _categoryId = value;
            }
        }

        private string _offers;
        public string Offers
        {
            get => _offers;
            set
            {
                if (string.Equals(_offers, value, StringComparison.Ordinal)) return;
                _offers = value;
            }
        }

        /// <summary>
        /// Object Equals on a list is reference equality, so a new list with the same items still
        /// counts as a change.
        /// </summary>
        private IEnumerable _splitedOffers;
        public IEnumerable SplitedOffers
        {
            get => _splitedOffers;
            set
            {
                if (Equals(_splitedOffers, value)) return;
                _splitedOffers = value;
            }
        }
    }
}
