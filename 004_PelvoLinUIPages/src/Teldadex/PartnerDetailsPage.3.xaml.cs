/*
 * Builds the two item templates of the partner details page in code: an opening-hours row shown as
 * one label, and a gallery image bound to the item itself. Two nested loader classes turn these
 * factories into content through their root page reference. Colors come from the page's resources
 * first and from the application's resources otherwise.
 */
using System;
using PelvoLin.Core.ViewModels;
using PelvoLin.UI.Pages.Controllers;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Teldadex
{
    public partial class PartnerDetailsPage : MvxContentPage<PartnerDetailsViewModel>
    {
        private IndicatorView indicatorView;

        // The layout in PartnerDetailsPage.2 loads its two item templates through these classes;
        // each one builds its item with the factory below.
        private sealed class TimeTableItemTemplate
        {
            internal object[] parentValues;
            internal PartnerDetailsPage root;

            internal object LoadDataTemplate()
            {
                // Each call creates a new DataTemplate and builds one content instance from it at
                // once, so nothing is cached; root must be set first or this throws
                // NullReferenceException.
                return root.CreateOpeningHoursTemplate().CreateContent();
            }
        }

        private sealed class GalleryItemTemplate
        {
            internal object[] parentValues;
            internal PartnerDetailsPage root;

            internal object LoadDataTemplate()
            {
                return root.CreateGalleryImageTemplate().CreateContent();
            }
        }

        private DataTemplate CreateOpeningHoursTemplate()
        {
            return new DataTemplate(() =>
            {
                var label = new Label
                {
                    TextColor = GetResourceColor("PrimaryGrey")
                };
                // The weight comes from each item, so rows can differ in boldness while sharing
                // one color.
                label.SetBinding(Label.FontAttributesProperty, "FontAttributes");

                // Spans join into one line; for example Day "Monday", From 08:30 and To 17:00 give
                // "Monday:  08:30 - 17:00".
                var formattedText = new FormattedString();

                var daySpan = new Span();
                daySpan.SetBinding(Span.TextProperty, "Day");
                formattedText.Spans.Add(daySpan);

                formattedText.Spans.Add(new Span { Text = ":  " });

                var fromSpan = new Span();
                fromSpan.SetBinding(Span.TextProperty, new Binding("From", stringFormat: "{0:hh\\:mm}"));
                formattedText.Spans.Add(fromSpan);

                formattedText.Spans.Add(new Span { Text = " - " });

                var toSpan = new Span();
                toSpan.SetBinding(Span.TextProperty, new Binding("To", stringFormat: "{0:hh\\:mm}"));
                formattedText.Spans.Add(toSpan);

                label.FormattedText = formattedText;
                return label;
            });
        }

        private DataTemplate CreateGalleryImageTemplate()
        {
            return new DataTemplate(() =>
            {
                var imageViewer = new GalleryImageViewer
                {
                    Aspect = Aspect.AspectFit,
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand
                };
                // The path "." binds the whole item, so each gallery item is the value passed to
                // Base64Property.
                imageViewer.SetBinding(GalleryImageViewer.Base64Property, new Binding("."));
                return imageViewer;
            });
        }

        private Color GetResourceColor(string key)
        {
            // A page-level key overrides the application one. A missing key throws
            // KeyNotFoundException at the fallback, and a value that is not a Color throws
            // InvalidCastException.
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return (Color)value;
            }

            return (Color)Application.Current.Resources[key];
        }
    }
}
