/*
 * Builds the two data templates for the map page's filter items; each creates a selectable filter
 * view bound to the item's command, selection, image and name, and the expanded one also stretches
 * the view horizontally.
 */
using PelvoLin.Core.ViewModels;
using PelvoLin.UI.Pages.Controllers;
using MvvmCross.Forms.Views;
using Xamarin.Forms;

namespace PelvoLin.UI.Pages.Dashboard.Tabs
{
    public partial class MapPage : MvxContentView<MapViewModel>
    {
        private readonly DataTemplate FilterItemTemplate = new DataTemplate(() => CreateFilterItem(false));

        private readonly DataTemplate ExpandedFilterItemTemplate = new DataTemplate(() => CreateFilterItem(true));

        private static FilterSelectableView CreateFilterItem(bool fullExpandHorizontaly)
        {
            var view = new FilterSelectableView();
            view.SetBinding(FilterSelectableView.CommandProperty, nameof(CommonSelectableListItemViewModel.Command));
            // The "." path binds the whole list item as the command parameter.
            view.SetBinding(FilterSelectableView.CommandParameterProperty, ".");
            if (fullExpandHorizontaly)
                view.SetValue(FilterSelectableView.FullExpandHorizontalyProperty, true);
            // TwoWay lets a selection change made in the view write back to the item's IsSelected.
            view.SetBinding(FilterSelectableView.IsSelectedProperty, nameof(CommonSelectableListItemViewModel.IsSelected), BindingMode.TwoWay);
            view.SetBinding(FilterSelectableView.SourceProperty, nameof(CommonSelectableListItemViewModel.Image));
            // As a dynamic resource, the style follows later replacement of the "SkeletonStyle"
            // entry.
            view.SetDynamicResource(VisualElement.StyleProperty, "SkeletonStyle");
            view.SetBinding(FilterSelectableView.TextProperty, nameof(CommonSelectableListItemViewModel.Name));
            return view;
        }
    }
}
