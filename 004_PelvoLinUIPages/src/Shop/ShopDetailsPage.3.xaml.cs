/*
 * Sets up the shop details page, which is bound to a ShopDetailsViewModel, by building the item
 * templates for its lists in code once the XAML is loaded. Categories appear as rounded chips with
 * an icon and a name, and location items appear as gallery images. The opening-hours list takes
 * its template from a helper method.
 */
using PelvoLin.Core.ViewModels;
using PelvoLin.UI.Pages.Controllers;
using FFImageLoading.Forms;
using MvvmCross.Forms.Views;
using Xamarin.Forms;

namespace PelvoLin.UI.Pages.Shop
{
    public partial class ShopDetailsPage : MvxContentPage<ShopDetailsViewModel>
    {
        public ShopDetailsPage()
        {
            // This must run first, because it creates lbCategoriesList, lbLocationsList and
            // timeTableList, which the steps below use.
            InitializeComponent();

            lbCategoriesList.ItemTemplate = new DataTemplate(() =>
            {
                CachedImage categoryIcon = new CachedImage { HeightRequest = 20, WidthRequest = 20 };
                categoryIcon.SetBinding(CachedImage.SourceProperty, "IconBase64");

                // The colour is looked up by key in the app resources and cast to Color, so the
                // key must exist and hold a Color.
                Label categoryName = new Label { TextColor = (Color)App.Current.Resources["TypographyMain"], FontSize = 20 };
                categoryName.SetBinding(Label.TextProperty, "Name");

                StackLayout shopCategoryLayout = new StackLayout()
                {
                    Children =
                    {
                        new Frame()
                        {
                            BackgroundColor = (Color)App.Current.Resources["Background50"],
                            HasShadow = false,
                            CornerRadius = 5,
                            Margin = 5,
                            Padding = 8,
                            Content = new StackLayout()
                            {
                                Orientation = StackOrientation.Horizontal,
                                HorizontalOptions = LayoutOptions.Start,
                                VerticalOptions = LayoutOptions.Center,
                                Children =
                                {
                                    categoryIcon,
                                    categoryName
                                }
                            }
                        }
                    }
                };
                // A shrink of 0 keeps each chip at its natural size when it sits in a FlexLayout
                // whose row is full.
                FlexLayout.SetShrink(shopCategoryLayout, 0);

                return shopCategoryLayout;
            });

            lbLocationsList.ItemTemplate = new DataTemplate(() =>
            {
                GalleryImageViewer locationImage = new GalleryImageViewer()
                {
                    HorizontalOptions = LayoutOptions.FillAndExpand,
                    VerticalOptions = LayoutOptions.FillAndExpand,
                    Aspect = Aspect.AspectFit
                };
                // The path "." binds the viewer to the whole item, so each location item is the
                // image value itself rather than an object with properties.
                locationImage.SetBinding(GalleryImageViewer.Base64Property, ".");

                return locationImage;
            });

            // timeTableList is filled through BindableLayout, so it takes its template from this
            // attached property rather than an ItemTemplate.
            BindableLayout.SetItemTemplate(timeTableList, CreateOpeningHoursTemplate());
        }
    }
}
