/*
 * Builds a data template for icon items, each a 25x25 cached image bound to the item's IconBase64
 * inside a flat, light-grey rounded frame. The image style comes from a "SkeletonStyle" resource,
 * looked up on the page first, then the application.
 */
using PelvoLin.Core.ViewModels;
using PelvoLin.Core.ViewModels.Common;
using FFImageLoading.Forms;
using FFImageLoading.Helpers;
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;
using MvvmCross.Forms.Views;
using Xamarin.Forms.Internals;

namespace PelvoLin.UI.Pages.Dashboard.Tabs
{
    public partial class MapPage : MvxContentView<MapViewModel>
    {
        private DataTemplate CreateIconItemTemplate()
        {
            // The factory runs once per rendered item, so each item gets its own image and frame.
            return new DataTemplate(() =>
            {
                var icon = new CachedImage
                {
                    Margin = new Thickness(2),
                    HeightRequest = 25,
                    WidthRequest = 25,
                    Style = FindSkeletonStyle()
                };
                icon.SetBinding(CachedImage.SourceProperty, nameof(CommonNameIconItemViewModel.IconBase64));

                return new Frame
                {
                    Margin = new Thickness(0),
                    Padding = new Thickness(1),
                    BackgroundColor = Color.FromRgb(237, 240, 242),
                    CornerRadius = 5,
                    HasShadow = false,
                    Content = icon
                };
            });
        }

        private Style FindSkeletonStyle()
        {
            // Page resources win over application ones. If the key holds a non-Style value, `as`
            // returns null and the application resources are not checked.
            if (Resources != null && Resources.TryGetValue("SkeletonStyle", out var localValue))
            {
                return localValue as Style;
            }

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue("SkeletonStyle", out var appValue))
            {
                return appValue as Style;
            }

            // With a null Style, the image keeps its default look.
            return null;
        }
    }
}
