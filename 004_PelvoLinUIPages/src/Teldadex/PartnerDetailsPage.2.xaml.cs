/*
 * Builds the partner details screen in code, binding every partner field to paths under
 * CurrentPartner on the page's view model. The constructor builds the layout, then replaces the
 * navigation bar title with a custom bar whose back arrow binds to GoBack.
 */
using PelvoLin.Core.ViewModels;
using FFImageLoading.Forms;
using MvvmCross.Forms.Views;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Teldadex
{
    /// <summary>
	/// Страница подробной интормации о партнере.
	/// </summary>
    public partial class PartnerDetailsPage : MvxContentPage<PartnerDetailsViewModel>
	{
		#region Constructor

        public PartnerDetailsPage()
		{
			InitializeComponent();

            // The stock back button is hidden because the custom title view set below supplies its
            // own back arrow.
            NavigationPage.SetHasBackButton(this, false);
            NavigationPage.SetHasNavigationBar(this, true);

            var barController = new UI.Pages.Controllers.CustomNavigationBarController
            {
                BarTitle = Core.Resources.Res.ShopInfoWindowDetailsText,
                BackArrowVisibility = true,
            };
            barController.SetBinding(UI.Pages.Controllers.CustomNavigationBarController.BackArrowCommandProperty, new Binding("GoBack"));

            NavigationPage.SetTitleView(this, barController);
		}

        #endregion

        #region Layout

        private void InitializeComponent()
        {
            var rootLayout = new AbsoluteLayout
            {
                Style = GetResource<Style>("ParentLayout"),
            };

            var scrollView = new ScrollView
            {
                Style = GetResource<Style>("LoginContainerLayout"),
            };

            var mainStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Style = GetResource<Style>("SkeletonStyleParent"),
            };

            // Header: logo, name and category.
            var header = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
            };

            var headerImage = new CachedImage
            {
                HeightRequest = 80,
                WidthRequest = 80,
                Style = GetResource<Style>("SkeletonStyle"),
            };
            headerImage.SetBinding(CachedImage.SourceProperty, "CurrentPartner.Image");
            header.Children.Add(headerImage);

            var headerTexts = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20, 0),
            };

            var headerTitle = new Label
            {
                FontSize = 20,
                TextColor = GetResource<Color>("TypographyMain"),
                FontAttributes = FontAttributes.Bold,
                Style = GetResource<Style>("SkeletonStyle"),
            };
            headerTitle.SetBinding(Label.TextProperty, "CurrentPartner.PartnerTitle");
            headerTexts.Children.Add(headerTitle);

            var headerCategory = new Label
            {
                FontSize = 18,
                TextColor = GetResource<Color>("PrimaryGrey"),
                MaxLines = 1,
                LineBreakMode = LineBreakMode.TailTruncation,
                Style = GetResource<Style>("SkeletonStyle"),
            };
            headerCategory.SetBinding(Label.TextProperty, "CurrentPartner.CategoryName");
            headerTexts.Children.Add(headerCategory);

            header.Children.Add(headerTexts);
            mainStack.Children.Add(header);

            // Description.
            var description = new Label
            {
                TextColor = GetResource<Color>("PrimaryGrey"),
                Style = GetResource<Style>("SkeletonStyle"),
            };
            description.SetBinding(Label.TextProperty, "CurrentPartner.Description");
            mainStack.Children.Add(description);

            // Location title.
            var locationTitle = new Label
            {
                Text = Core.Resources.Res.LocationText,
                TextColor = GetResource<Color>("TypographyMain"),
                FontSize = 20,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(0, 5),
                Style = GetResource<Style>("SkeletonStyle"),
            };
            mainStack.Children.Add(locationTitle);

            // Location card.
            var detailsFrame = new Frame
            {
                BackgroundColor = GetResource<Color>("White"),
                HasShadow = false,
                CornerRadius = 5,
                Margin = new Thickness(0),
            };

            var detailsStack = new StackLayout
            {
                Spacing = 5,
            };

            var cardHeader = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center,
            };

            var cardImage = new CachedImage
            {
                HeightRequest = 60,
                WidthRequest = 60,
                Style = GetResource<Style>("SkeletonStyle"),
            };
            cardImage.SetBinding(CachedImage.SourceProperty, "CurrentPartner.Image");
            cardHeader.Children.Add(cardImage);

            var cardTexts = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.Center,
                Margin = new Thickness(20, 0),
                Spacing = 0,
            };

            var cardTitle = new Label
            {
                FontSize = 20,
                TextColor = GetResource<Color>("TypographyMain"),
                FontAttributes = FontAttributes.Bold,
                Style = GetResource<Style>("SkeletonStyle"),
            };
            cardTitle.SetBinding(Label.TextProperty, "CurrentPartner.PartnerTitle");
            cardTexts.Children.Add(cardTitle);

            var cardAddress = new Label
            {
                TextColor = GetResource<Color>("PrimaryGrey"),
                MaxLines = 2,
                LineBreakMode = LineBreakMode.TailTruncation,
                Style = GetResource<Style>("SkeletonStyle"),
            };

            var citySpan = new Span { FontSize = 16 };
            citySpan.SetBinding(Span.TextProperty, "CurrentPartner.City");

            var addressSpan = new Span { FontSize = 16 };
            addressSpan.SetBinding(Span.TextProperty, "CurrentPartner.Address");

            var addressText = new FormattedString();
            addressText.Spans.Add(new Span
            {
                FontSize = 16,
                FontFamily = "FontAwesomeSolid",
                Text = GetResource<string>("LocationPin"),
            });
            addressText.Spans.Add(new Span { Text = " " });
            addressText.Spans.Add(citySpan);
            addressText.Spans.Add(new Span { Text = "\n" });
            addressText.Spans.Add(addressSpan);
            cardAddress.FormattedText = addressText;
            cardTexts.Children.Add(cardAddress);

            cardHeader.Children.Add(cardTexts);
            detailsStack.Children.Add(cardHeader);

            // Website link.
            var website = new Label
            {
                Margin = new Thickness(0, 10),
                FontSize = 16,
                TextDecorations = TextDecorations.Underline,
                TextColor = GetResource<Color>("TypographyMain"),
                Style = GetResource<Style>("SkeletonStyle"),
            };
            website.SetBinding(Label.TextProperty, "CurrentPartner.Website");
            website.SetBinding(VisualElement.IsVisibleProperty, "CurrentPartner.HasWebsite");

            var websiteTap = new TapGestureRecognizer();
            websiteTap.SetBinding(TapGestureRecognizer.CommandProperty, "OpenWebsite");
            website.GestureRecognizers.Add(websiteTap);
            detailsStack.Children.Add(website);

            // Work schedule.
            var scheduleSection = new StackLayout
            {
                Spacing = 0,
            };
            scheduleSection.SetBinding(VisualElement.IsVisibleProperty, "CurrentPartner.HasTimeTable");

            var scheduleTitle = new Label
            {
                Text = Core.Resources.Res.WorkScheduleText,
                TextColor = GetResource<Color>("TypographyMain"),
                FontSize = 20,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(0, 10),
                Style = GetResource<Style>("SkeletonStyle"),
            };
            scheduleSection.Children.Add(scheduleTitle);

            var scheduleList = new StackLayout
            {
                Spacing = 0,
                Style = GetResource<Style>("SkeletonStyle"),
            };
            scheduleList.SetBinding(BindableLayout.ItemsSourceProperty, "CurrentPartner.TimeTable");

            var scheduleTemplateLoader = new TimeTableItemTemplate { root = this };
            var scheduleTemplate = new DataTemplate(scheduleTemplateLoader.LoadDataTemplate);
            scheduleTemplateLoader.parentValues = new object[]
            {
                scheduleTemplate, scheduleList, scheduleSection, detailsStack, detailsFrame, mainStack, scrollView, rootLayout, this,
            };
            BindableLayout.SetItemTemplate(scheduleList, scheduleTemplate);
            scheduleSection.Children.Add(scheduleList);

            detailsStack.Children.Add(scheduleSection);
            detailsFrame.Content = detailsStack;
            mainStack.Children.Add(detailsFrame);

            // Photo gallery.
            var photosSection = new StackLayout
            {
                Spacing = 0,
                Style = GetResource<Style>("SkeletonStyle"),
            };
            photosSection.SetBinding(VisualElement.IsVisibleProperty, "CurrentPartner.HasImages");

            var photosTitle = new Label
            {
                Text = Core.Resources.Res.PhotosText,
                TextColor = GetResource<Color>("TypographyMain"),
                FontSize = 20,
                FontAttributes = FontAttributes.Bold,
                HorizontalTextAlignment = TextAlignment.Start,
                Margin = new Thickness(0, 15),
            };
            photosSection.Children.Add(photosTitle);

            indicatorView = new IndicatorView
            {
                IndicatorColor = GetResource<Color>("Background300"),
                SelectedIndicatorColor = GetResource<Color>("PrimaryDarkBlue"),
                HorizontalOptions = LayoutOptions.Center,
            };

            var gallery = new CarouselView
            {
                HeightRequest = 250,
                HorizontalOptions = LayoutOptions.Center,
                IndicatorView = indicatorView,
                VerticalOptions = LayoutOptions.Start,
            };
            gallery.SetBinding(ItemsView.ItemsSourceProperty, "CurrentPartner.Gallery");

            var galleryTemplateLoader = new GalleryItemTemplate { root = this };
            var galleryTemplate = new DataTemplate(galleryTemplateLoader.LoadDataTemplate);
            galleryTemplateLoader.parentValues = new object[]
            {
                galleryTemplate, gallery, photosSection, mainStack, scrollView, rootLayout, this,
            };
            gallery.ItemTemplate = galleryTemplate;
            photosSection.Children.Add(gallery);

            photosSection.Children.Add(indicatorView);
            mainStack.Children.Add(photosSection);

            scrollView.Content = mainStack;
            rootLayout.Children.Add(scrollView);
            Content = rootLayout;
        }

        private static T GetResource<T>(string key)
        {
            // Throws if the key is missing or holds another type, so every key used above must
            // exist in the application's resources.
            return (T)Application.Current.Resources[key];
        }

        #endregion

    }
}
