/*
 * Builds the page's whole view tree in code, binding every interactive part by property name to
 * the view model that serves as its binding context. The main layout shows a scrolling list of
 * participants above a footer with a filter button and an apply button. A full-screen filters
 * panel sits over the main layout and shows or hides according to the view model's ShowFilters
 * value. The panel holds offer-type checkboxes, a wrapping list of cities and a list of
 * categories. InitializeComponent must run in the constructor, since it is the only place Content
 * and the navigation bar are set.
 */
using PelvoLin.Core.Resources;
using PelvoLin.Core.ViewModels;
using PelvoLin.UI.Pages.Controllers;
using MvvmCross.Forms.Views;
using Xamarin.Forms;

namespace PelvoLin.UI.Pages.AbleCard
{
    public partial class AbleCardDetailsPage : MvxContentPage<AbleCardDetailsViewModel>
    {
        /// <summary>
        /// The view tree exists as soon as the page is constructed, so bindings resolve once the
        /// view model is attached as the binding context.
        /// </summary>
        public AbleCardDetailsPage()
        {
            InitializeComponent();
        }

        // The three item templates are the committed template classes in AbleCardDetailsPage.xaml.g.cs.
        private object LoadParticipantTemplate()
        {
            // Called through the DataTemplate(Func<object>) overload, so it runs once for every
            // item view the bindable layout creates. Each participant row therefore gets its own
            // new view, with this page as both root and sole parent value.
            return new CardItemTemplate { root = this, parentValues = new object[] { this } }.LoadDataTemplate();
        }

        /// <summary>
        /// Loader for the city chips, called per item like the participant loader.
        /// </summary>
        private object LoadCityTemplate()
        {
            return new FilterItemTemplate { root = this, parentValues = new object[] { this } }.LoadDataTemplate();
        }

        /// <summary>
        /// Loader for the category rows, called per item like the participant loader.
        /// </summary>
        private object LoadCategoryTemplate()
        {
            return new ExpandedFilterItemTemplate { root = this, parentValues = new object[] { this } }.LoadDataTemplate();
        }

        /// <summary>
        /// Replaces the usual XAML-generated method. It hides the back button but keeps the bar,
        /// then installs a custom title view whose back arrow calls GoBack. Binding the root's
        /// IsVisible to IsLoadingFinished keeps the whole page blank until loading ends. The
        /// filters layout is added after the main layout, so it is drawn above it in the
        /// AbsoluteLayout.
        /// </summary>
        private void InitializeComponent()
        {
            NavigationPage.SetHasBackButton(this, false);
            NavigationPage.SetHasNavigationBar(this, true);

            var navigationBar = new CustomNavigationBarController();
            navigationBar.SetValue(CustomNavigationBarController.BarTitleProperty, Res.DashboardPageAbleCardTitle);
            navigationBar.SetValue(CustomNavigationBarController.BackArrowVisibilityProperty, true);
            navigationBar.SetBinding(CustomNavigationBarController.BackArrowCommandProperty, new Binding("GoBack"));
            NavigationPage.SetTitleView(this, navigationBar);

            var rootLayout = new AbsoluteLayout
            {
                Style = GetResource<Style>("ParentLayout")
            };
            rootLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsLoadingFinished"));

            rootLayout.Children.Add(CreateMainLayout());
            rootLayout.Children.Add(CreateFiltersLayout());

            Content = rootLayout;
        }

        /// <summary>
        /// Stacks the participant list and the footer buttons in one vertical container.
        /// </summary>
        private View CreateMainLayout()
        {
            var mainLayout = new StackLayout
            {
                Style = GetResource<Style>("LoginContainerLayout"),
                Padding = new Thickness(0)
            };

            var participantsLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical
            };
            // The stack grows by one child per item in DorvaTecCardParticipants, and the
            // ScrollView around it makes a long list scrollable.
            participantsLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("DorvaTecCardParticipants"));
            BindableLayout.SetItemTemplate(participantsLayout, new DataTemplate(LoadParticipantTemplate));

            mainLayout.Children.Add(new ScrollView
            {
                Orientation = ScrollOrientation.Vertical,
                Padding = new Thickness(10),
                Content = participantsLayout
            });

            // End alignment pushes the footer to the bottom of the main stack, below the scrolling
            // list.
            var footerLayout = new StackLayout
            {
                VerticalOptions = LayoutOptions.End,
                Margin = new Thickness(5, 0, 5, 5),
                Padding = new Thickness(0)
            };
            // The filter button is added before the apply button, so it sits above it.
            footerLayout.Children.Add(CreateFilterButton());
            footerLayout.Children.Add(CreateApplyButton());
            mainLayout.Children.Add(footerLayout);

            return mainLayout;
        }

        /// <summary>
        /// Builds a tappable frame that runs GoShowFilters. Its three-column grid places an icon on
        /// the left, a centred caption and a count badge on the right.
        /// </summary>
        private View CreateFilterButton()
        {
            var filterFrame = new Frame
            {
                VerticalOptions = LayoutOptions.FillAndExpand,
                Padding = new Thickness(8),
                Margin = new Thickness(0),
                BackgroundColor = GetResource<Color>("PrimaryDarkBlue"),
                CornerRadius = 8f,
                HeightRequest = 50d
            };
            Grid.SetRow(filterFrame, 0);
            // The tap is attached to the frame rather than the labels, so a tap anywhere inside
            // the button runs the command.
            var filterTap = new TapGestureRecognizer();
            filterTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("GoShowFilters"));
            filterFrame.GestureRecognizers.Add(filterTap);

            var filterGrid = new Grid();
            filterGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            filterGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            filterGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            filterGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(45) });

            // Kept in the page's Icon member as well as added to the grid.
            Icon = new Label
            {
                StyleId = "Icon",
                FontFamily = "FontAwesomeSolid",
                HorizontalOptions = LayoutOptions.Center,
                Style = GetResource<Style>("LabelCustomButton"),
                Text = "\uF1DE",
                TextColor = GetResource<Color>("White"),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(Icon, 0);
            filterGrid.Children.Add(Icon);

            var filterLabel = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = GetResource<Style>("LabelCustomButton"),
                Text = Res.MapsPageFilterCapsText,
                TextColor = GetResource<Color>("White"),
                VerticalOptions = LayoutOptions.Center
            };
            // The caption spans all three columns, so its text is centred on the full button
            // width. The icon and badge overlay its edges rather than shifting it.
            Grid.SetColumn(filterLabel, 0);
            Grid.SetColumnSpan(filterLabel, 3);
            filterGrid.Children.Add(filterLabel);

            // The badge only appears while HasSelectedFilters is true.
            var badgeGrid = new Grid();
            Grid.SetColumn(badgeGrid, 2);
            badgeGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("HasSelectedFilters"));

            // Two labels share the badge's single cell. This glyph, taken from the Circle
            // resource, is drawn first, and the count added next is drawn on top of it. With two
            // filters selected, for example, the text "2" shows over the circle.
            badgeGrid.Children.Add(new Label
            {
                FontFamily = "FontAwesomeSolid",
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = GetResource<Style>("LabelCustomButton"),
                Text = GetResource<string>("Circle"),
                TextColor = GetResource<Color>("White"),
                VerticalOptions = LayoutOptions.Center
            });

            // Uses the dark blue text colour so the number stands out against the white glyph
            // behind it.
            var filtersNumberLabel = new Label
            {
                FontSize = 15d,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = GetResource<Style>("LabelCustomButton"),
                TextColor = GetResource<Color>("PrimaryDarkBlue"),
                VerticalOptions = LayoutOptions.Center
            };
            filtersNumberLabel.SetBinding(Label.TextProperty, new Binding("SelectedFiltersNumber"));
            badgeGrid.Children.Add(filtersNumberLabel);

            filterGrid.Children.Add(badgeGrid);
            filterFrame.Content = filterGrid;
            return filterFrame;
        }

        /// <summary>
        /// Builds the apply button: a caption filling the star column and an arrow glyph in the
        /// auto column, with a tap on the frame running GoApplyForAbleCard.
        /// </summary>
        private View CreateApplyButton()
        {
            var applyFrame = new Frame
            {
                HasShadow = false,
                Margin = new Thickness(0),
                HeightRequest = 50d,
                Padding = new Thickness(8),
                CornerRadius = 5f,
                BackgroundColor = GetResource<Color>("PrimaryDarkBlue")
            };
            // Hidden entirely when CanApplyForAbleCard is false, so the footer then shows only the
            // filter button.
            applyFrame.SetBinding(VisualElement.IsVisibleProperty, new Binding("CanApplyForAbleCard"));
            Grid.SetRow(applyFrame, 1);
            var applyTap = new TapGestureRecognizer();
            applyTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("GoApplyForAbleCard"));
            applyFrame.GestureRecognizers.Add(applyTap);

            var applyGrid = new Grid();
            applyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            applyGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            applyGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(45) });

            // Kept in the page's LabelText member as well as added to the grid.
            LabelText = new Label
            {
                StyleId = "LabelText",
                Style = GetResource<Style>("LabelCustomButton"),
                Text = Res.AbleCardApplyButtonText,
                TextColor = GetResource<Color>("White"),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(LabelText, 0);
            Grid.SetColumnSpan(LabelText, 1);
            applyGrid.Children.Add(LabelText);

            var arrowLabel = new Label
            {
                Style = GetResource<Style>("LabelCustomButton"),
                FontFamily = "FontAwesomeSolid",
                TextColor = GetResource<Color>("White"),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center,
                Text = "\uF054"
            };
            Grid.SetColumn(arrowLabel, 1);
            applyGrid.Children.Add(arrowLabel);

            applyFrame.Content = applyGrid;
            return applyFrame;
        }

        /// <summary>
        /// Builds the full-screen filters panel: a header and a scrollable list of filters, with a
        /// show-result button laid over the bottom.
        /// </summary>
        private View CreateFiltersLayout()
        {
            var filtersLayout = new BottopUpLayout();
            filtersLayout.SetValue(BottopUpLayout.IsFullScreenProperty, true);
            // TwoWay means a change to IsVisible made on the view side also flows back into
            // ShowFilters, not just the other way.
            filtersLayout.SetBinding(VisualElement.IsVisibleProperty, new Binding("ShowFilters", BindingMode.TwoWay));
            filtersLayout.LayoutBackgroundColor = GetResource<Color>("Background50");
            filtersLayout.Style = GetResource<Style>("PresentationContainerLayout");

            // The filters grid and the result button are both placed in this grid's single default
            // cell. They overlap, and the button's End alignment keeps it at the bottom.
            var contentGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var filtersGrid = new Grid
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // The auto row sizes to the header and the star row gives the remaining height to the
            // scrolling content.
            filtersGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            filtersGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            filtersGrid.Children.Add(CreateFiltersHeader());
            filtersGrid.Children.Add(CreateFiltersContent());
            contentGrid.Children.Add(filtersGrid);

            var showResultButton = new AdvancedActionButton
            {
                Margin = new Thickness(10, 0),
                SideIconSource = GetResource<string>("RightArrow"),
                VerticalOptions = LayoutOptions.End
            };
            showResultButton.SetBinding(AdvancedActionButton.CommandProperty, new Binding("ShowResult"));
            showResultButton.SetValue(AdvancedActionButton.TextProperty, Res.MapPageShowResulttext);
            contentGrid.Children.Add(showResultButton);

            // The content is handed to the panel through its LayoutContent property rather than
            // added as a child.
            filtersLayout.SetValue(BottopUpLayout.LayoutContentProperty, contentGrid);
            return filtersLayout;
        }

        /// <summary>
        /// Header row with three tappable or text labels: close on the left (CloseWithoutSave), the
        /// title in the middle, and an underlined clear-all link on the right (ClearAll).
        /// </summary>
        private View CreateFiltersHeader()
        {
            var headerGrid = new Grid
            {
                Padding = new Thickness(10, 5),
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetRow(headerGrid, 0);

            var closeLabel = new Label
            {
                FontFamily = "FontAwesomeSolid",
                FontSize = 24d,
                HorizontalOptions = LayoutOptions.Start,
                HorizontalTextAlignment = TextAlignment.Start,
                Text = GetResource<string>("Close"),
                VerticalOptions = LayoutOptions.Center,
                VerticalTextAlignment = TextAlignment.Center
            };
            Grid.SetColumn(closeLabel, 0);
            var closeTap = new TapGestureRecognizer();
            closeTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("CloseWithoutSave"));
            closeLabel.GestureRecognizers.Add(closeTap);
            headerGrid.Children.Add(closeLabel);

            var titleLabel = new Label
            {
                FontSize = 19d,
                HorizontalOptions = LayoutOptions.Center,
                Style = GetResource<Style>("LabelCustomButton"),
                Text = Res.MapsPageFilterText,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(titleLabel, 1);
            headerGrid.Children.Add(titleLabel);

            var clearAllLabel = new Label
            {
                FontSize = 14d,
                HorizontalOptions = LayoutOptions.End,
                Style = GetResource<Style>("LabelCustomButton"),
                Text = Res.MapsPageClearAllText,
                TextDecorations = TextDecorations.Underline,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(clearAllLabel, 2);
            var clearAllTap = new TapGestureRecognizer();
            // As with the close label, the gesture sits on the label itself, so only taps on the
            // text run ClearAll.
            clearAllTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ClearAll"));
            clearAllLabel.GestureRecognizers.Add(clearAllTap);
            headerGrid.Children.Add(clearAllLabel);

            return headerGrid;
        }

        /// <summary>
        /// Fills the panel's star row with the filter sections, in order: offer type, cities and
        /// categories.
        /// </summary>
        private View CreateFiltersContent()
        {
            var filtersStack = new StackLayout
            {
                Spacing = 0d
            };

            filtersStack.Children.Add(CreateSectionLabel(Res.AbleCardOffersTypeText));
            // Each string is a view-model property path that the checkbox binds to, not display
            // text.
            filtersStack.Children.Add(CreateCheckBoxRow("BuyWayOfferFilter", Res.AbleCardOffersBuyWayOffersText));
            filtersStack.Children.Add(CreateCheckBoxRow("DorvaTecOfferFilter", Res.AbleCardOffersAbleCardOffersText));
            filtersStack.Children.Add(CreateSectionLabel(Res.AbleCardOffersCitiesText));

            var citiesLayout = new FlexLayout
            {
                Margin = new Thickness(0, 10),
                Direction = FlexDirection.Row,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Wrap = FlexWrap.Wrap
            };
            // FlexLayout with Wrap set places city chips left to right and moves them to a new
            // line when a row fills up.
            citiesLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Cities", BindingMode.TwoWay));
            BindableLayout.SetItemTemplate(citiesLayout, new DataTemplate(LoadCityTemplate));
            filtersStack.Children.Add(citiesLayout);

            var categoriesSection = new StackLayout();
            categoriesSection.Children.Add(CreateSectionLabel(Res.CategoriesText));

            var categoriesLayout = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.StartAndExpand
            };
            // Categories are stacked vertically, one row per item, using the category template.
            categoriesLayout.SetBinding(BindableLayout.ItemsSourceProperty, new Binding("Categories"));
            BindableLayout.SetItemTemplate(categoriesLayout, new DataTemplate(LoadCategoryTemplate));
            categoriesSection.Children.Add(categoriesLayout);
            filtersStack.Children.Add(categoriesSection);

            // The 60-unit bottom padding lets the last rows scroll up past the area covered by the
            // result button.
            var filtersScroll = new ScrollView
            {
                Padding = new Thickness(20, 5, 20, 60),
                Orientation = ScrollOrientation.Vertical,
                VerticalOptions = LayoutOptions.StartAndExpand,
                Content = filtersStack
            };
            Grid.SetRow(filtersScroll, 1);
            return filtersScroll;
        }

        /// <summary>
        /// Static because it needs no page state: a plain section heading with fixed spacing and
        /// size.
        /// </summary>
        private static Label CreateSectionLabel(string text)
        {
            return new Label
            {
                Margin = new Thickness(0, 10),
                FontSize = 19d,
                HorizontalOptions = LayoutOptions.Start,
                Text = text,
                VerticalOptions = LayoutOptions.Center
            };
        }

        /// <summary>
        /// Builds a checkbox and its caption side by side. CheckBox.IsChecked binds TwoWay by
        /// default, so ticking the box writes straight back to the named view-model property.
        /// </summary>
        private View CreateCheckBoxRow(string isCheckedPath, string text)
        {
            var row = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                VerticalOptions = LayoutOptions.Center
            };

            var checkBox = new CheckBox
            {
                VerticalOptions = LayoutOptions.Center
            };
            checkBox.SetBinding(CheckBox.IsCheckedProperty, new Binding(isCheckedPath));
            row.Children.Add(checkBox);

            row.Children.Add(new Label
            {
                Style = GetResource<Style>("LabelPlaceholder"),
                VerticalOptions = LayoutOptions.Center,
                Text = text
            });

            return row;
        }

        /// <summary>
        /// Looks the key up in the page's own resources first, then in the application's, so a page
        /// entry overrides an application entry with the same key.
        /// </summary>
        private T GetResource<T>(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
            {
                return (T)value;
            }

            // If the key is absent from both dictionaries, the indexer throws
            // KeyNotFoundException. A value of the wrong type makes the cast throw
            // InvalidCastException.
            return (T)Application.Current.Resources[key];
        }
    }
}
