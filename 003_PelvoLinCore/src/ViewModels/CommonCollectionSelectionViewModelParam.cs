/*
 * Carries what a common selection screen needs: the selectable items, the item already chosen and
 * a title for the item type.
 */
using System.Collections.Generic;
using PelvoLin.Core.Data.Models;

namespace PelvoLin.Core.ViewModels
{
    public class CommonCollectionSelectionViewModelParam
    {
        public IEnumerable<CommonSelectableListItemViewModel> Source { get; set; }

        /// <summary>
        /// value of already selected item
        /// </summary>
        public CommonSelectableListItemViewModel SelectedItem { get; set; }

        public string ItemTypeTitle { get; set; }
    }
}
