/*
 * Builds in code the item templates for the shop details page, one for icons and one for
 * opening-hours rows, and loads the page's XAML. Both templates pull colours and styles through
 * FindResource, which checks page resources before application resources, so a page-level key
 * overrides an app-wide one.
 */
using PelvoLin.Core.ViewModels;

using FFImageLoading.Forms;

using MvvmCross.Forms.Views;

using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Shop
{
    public partial class ShopDetailsPage : MvxContentPage<ShopDetailsViewModel>
    {
        private void __InitComponentRuntime()
{
        // The XAML must be loaded first, because FindByName only finds named elements after
        // loading.
        this.LoadFromXaml(typeof(global::PelvoLin.UI.Pages.Shop.ShopDetailsPage));
        this.indicatorView = this.FindByName<global::Xamarin.Forms.IndicatorView>("indicatorView");
}

        private DataTemplate CreateIconTemplate()
        {
            // The factory runs once per bound item, so each item gets its own Frame and image, and
            // resources are looked up at that point.
            return new DataTemplate(() =>
            {
                var frame = new Frame
                {
                    Padding = new Thickness(1),
                    Margin = new Thickness(0),
                    CornerRadius = 5f,
                    HasShadow = false
                };
                frame.BackgroundColor = (Color)FindResource("White");
                // Set after the background colour, so the SkeletonStyle can override it.
                frame.Style = (Style)FindResource("SkeletonStyle");

                var icon = new CachedImage
                {
                    Margin = new Thickness(2),
                    HeightRequest = 25,
                    WidthRequest = 25
                };
                // Binds to the item's IconBase64 property.
                icon.SetBinding(CachedImage.SourceProperty, "IconBase64");

                frame.Content = icon;
                return frame;
            });
        }

        private DataTemplate CreateOpeningHoursTemplate()
        {
            return new DataTemplate(() =>
            {
                var label = new Label();
                label.TextColor = (Color)FindResource("PrimaryGrey");
                label.SetBinding(Label.FontAttributesProperty, "FontAttributes");

                var formattedText = new FormattedString();

                var daySpan = new Span();
                daySpan.SetBinding(Span.TextProperty, "Day");
                formattedText.Spans.Add(daySpan);

                formattedText.Spans.Add(new Span { Text = ":  " });

                var fromSpan = new Span();
                // The escaped colon keeps ':' as literal text in the time format, so a value of 9
                // h 5 min shows as "09:05".
                fromSpan.SetBinding(Span.TextProperty, "From", stringFormat: "{0:hh\\:mm}");
                formattedText.Spans.Add(fromSpan);

                formattedText.Spans.Add(new Span { Text = " - " });

                var toSpan = new Span();
                toSpan.SetBinding(Span.TextProperty, "To", stringFormat: "{0:hh\\:mm}");
                formattedText.Spans.Add(toSpan);

                label.FormattedText = formattedText;
                return label;
            });
        }

        /// <summary>
        /// Returns null when neither dictionary holds the key. Page Resources may be unset, hence
        /// the null check.
        /// </summary>
        private object FindResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            var appResources = Application.Current?.Resources;
            if (appResources != null && appResources.TryGetValue(key, out value))
                return value;

            return null;
        }
    }
}
