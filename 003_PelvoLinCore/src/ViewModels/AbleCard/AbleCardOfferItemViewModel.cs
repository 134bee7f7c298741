/*
 * Extends the list entry with a category name and a Base64 image string, and exposes IsAbleCard as
 * the inverse of IsBuyWay, so exactly one of the two is true for any item.
 */
using System;
using PropertyChanged;
using Xamarin.Essentials;

namespace PelvoLin.Core.ViewModels.AbleCard
{
    [AddINotifyPropertyChangedInterface]
    public class AbleCardOfferItemViewModel : AbleCardDetailsItemViewModel
    {
        /// <summary>
        /// Computed on each read; only a change to IsBuyWay changes it.
        /// </summary>
        public bool IsAbleCard => !IsBuyWay;

        private string _categoryName;
        public string CategoryName
        {
            get => _categoryName;
            set
            {
                if (string.Equals(_categoryName, value, StringComparison.Ordinal)) return;
                _categoryName = value;
            }
        }

        /// <summary>
        /// Kept as the raw string; no decoding happens here.
        /// </summary>
        private string _categoryImageBase64;
        public string CategoryImageBase64
        {
            get => _categoryImageBase64;
            set
            {
                if (string.Equals(_categoryImageBase64, value, StringComparison.Ordinal)) return;
                _categoryImageBase64 = value;
            }
        }
    }
}
