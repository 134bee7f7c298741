using System;
using PelvoLin.Core.Resources;
using PelvoLin.Core.ViewModels;
using PelvoLin.UI.Extensions;
using PelvoLin.UI.Pages.Controllers;
using FFImageLoading.Svg.Forms;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Dashboard.Tabs
{
    public partial class AbleCardPage : MvxContentView<AbleCardViewModel>
    {
        private void InitializeComponent()
        {
            var refreshView = new RefreshView();
            refreshView.SetBinding(RefreshView.CommandProperty, "RefreshCommand");
            refreshView.SetBinding(RefreshView.IsRefreshingProperty, "IsRefreshing");

            var scrollView = new ScrollView
            {
                Style = (Style)LookupResource("ParentLayout")
            };
            scrollView.SetBinding(VisualElement.IsVisibleProperty, "LoadingFinished");

            var rootGrid = new Grid
            {
                Margin = new Thickness(0),
                BackgroundColor = (Color)LookupResource("Background50"),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var mainStack = new StackLayout
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(mainStack, 0);

            var titleLabel = new Label
            {
                Margin = new Thickness(0, 10),
                FontSize = 19,
                HorizontalOptions = LayoutOptions.Center,
                Style = (Style)LookupResource("LabelCustomButton"),
                Text = Res.DashboardPageAbleCardTitle,
                VerticalOptions = LayoutOptions.Center
            };
            mainStack.Children.Add(titleLabel);

            var contentGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var busyIndicator = new ActivityIndicator
            {
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Color = (Color)LookupResource("Action")
            };
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            contentGrid.Children.Add(busyIndicator);

            contentGrid.Children.Add(CreateApplicationView());
            contentGrid.Children.Add(CreateInProgressView());
            contentGrid.Children.Add(CreateCardView());

            mainStack.Children.Add(contentGrid);
            rootGrid.Children.Add(mainStack);
            scrollView.Content = rootGrid;
            refreshView.Content = scrollView;
            Content = refreshView;
        }

        private Grid CreateApplicationView()
        {
            var applicationGrid = new Grid();
            applicationGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowApplicationView");
            applicationGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(8, GridUnitType.Star) });
            applicationGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Star) });

            var infoStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(infoStack, 0);

            var applyImage = new SvgCachedImage
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 200,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Source = EmbeddedImage("dorvatec_apply_image.png"),
                VerticalOptions = LayoutOptions.Start
            };
            infoStack.Children.Add(applyImage);

            var logoGrid = new Grid();
            logoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });
            logoGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(5, GridUnitType.Star) });

            var buywayImage = new SvgCachedImage
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 110,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Source = EmbeddedImage("ablecard_buyway_large.png"),
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetColumn(buywayImage, 0);
            logoGrid.Children.Add(buywayImage);

            var logoImage = new SvgCachedImage
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 110,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Source = EmbeddedImage("logo_blue.svg"),
                VerticalOptions = LayoutOptions.Start
            };
            Grid.SetColumn(logoImage, 1);
            logoGrid.Children.Add(logoImage);

            infoStack.Children.Add(logoGrid);

            var applyHeaderLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 24,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = (Style)LookupResource("LabelHeader"),
                TextColor = (Color)LookupResource("TypographyMain"),
                VerticalOptions = LayoutOptions.Start,
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span { Text = Res.AbleCardApplyPartOne },
                        new Span { Text = Environment.NewLine },
                        new Span { Text = Res.AbleCardApplyPartTwo }
                    }
                }
            };
            infoStack.Children.Add(applyHeaderLabel);

            var applyDescriptionLabel = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = (Style)LookupResource("LabelPlaceholder"),
                TextColor = (Color)LookupResource("TypographyMain"),
                VerticalOptions = LayoutOptions.Center,
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span { Text = Res.AbleCardApplyDescriptionPartOne },
                        new Span { Text = Environment.NewLine },
                        new Span { Text = Res.AbleCardApplyDescriptionPartTwo }
                    }
                }
            };
            infoStack.Children.Add(applyDescriptionLabel);

            applicationGrid.Children.Add(infoStack);

            var buttonStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRow(buttonStack, 1);

            var applyButton = new AdvancedActionButton();
            applyButton.SetBinding(AdvancedActionButton.CommandProperty, "GoApplyForAbleCard");
            applyButton.SideIconSource = (string)LookupResource("RightArrow");
            applyButton.SetValue(AdvancedActionButton.TextProperty, Res.AbleCardApplyButtonText);
            buttonStack.Children.Add(applyButton);

            buttonStack.Children.Add(CreateDetailsButton(Res.AbleCardDetailsButtonText));

            applicationGrid.Children.Add(buttonStack);
            return applicationGrid;
        }

        private Grid CreateInProgressView()
        {
            var inProgressGrid = new Grid();
            inProgressGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowInProgress");
            inProgressGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(7, GridUnitType.Star) });
            inProgressGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(3, GridUnitType.Star) });

            var infoStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(infoStack, 0);

            var envelopeImage = new SvgCachedImage
            {
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Source = EmbeddedImage("ablecard_envelope.svg"),
                VerticalOptions = LayoutOptions.Center
            };
            infoStack.Children.Add(envelopeImage);

            var inProgressHeaderLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                FontSize = 24,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = (Style)LookupResource("LabelHeader"),
                TextColor = (Color)LookupResource("TypographyMain"),
                VerticalOptions = LayoutOptions.Center,
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span { Text = Res.InProgressText }
                    }
                }
            };
            infoStack.Children.Add(inProgressHeaderLabel);

            var inProgressDescriptionLabel = new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = (Style)LookupResource("LabelPlaceholder"),
                TextColor = (Color)LookupResource("TypographyMain"),
                VerticalOptions = LayoutOptions.Center,
                FormattedText = new FormattedString
                {
                    Spans =
                    {
                        new Span { Text = Res.AbleCardInProgressText }
                    }
                }
            };
            infoStack.Children.Add(inProgressDescriptionLabel);

            inProgressGrid.Children.Add(infoStack);

            var buttonStack = new StackLayout
            {
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRow(buttonStack, 1);
            buttonStack.Children.Add(CreateDetailsButton(Res.AbleCardDetailsButtonText));

            inProgressGrid.Children.Add(buttonStack);
            return inProgressGrid;
        }

        private Grid CreateCardView()
        {
            var cardGrid = new Grid();
            cardGrid.SetBinding(VisualElement.IsVisibleProperty, "ShowAbleCard");
            cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var cardFrame = new Frame
            {
                Margin = new Thickness(0),
                Padding = new Thickness(0),
                BackgroundColor = (Color)LookupResource("White"),
                CornerRadius = 10f,
                HasShadow = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetRow(cardFrame, 0);
            CardFrame = cardFrame;

            var cardContentGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                RowSpacing = 0,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            cardContentGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(250) });
            cardContentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            cardContentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var portraitImage = new SvgCachedImage
            {
                Margin = new Thickness(20, 20, 20, 5),
                Aspect = Aspect.AspectFit,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Source = EmbeddedImage("ablecard_protrait.svg"),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(portraitImage, 0);
            cardContentGrid.Children.Add(portraitImage);

            var memberOuterStack = new StackLayout
            {
                Spacing = 0,
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            Grid.SetRow(memberOuterStack, 1);

            var memberStack = new StackLayout
            {
                Margin = new Thickness(5, 0),
                Spacing = 10,
                VerticalOptions = LayoutOptions.FillAndExpand
            };

            var confirmedMemberLabel = new Label
            {
                FontSize = 16,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Style = (Style)LookupResource("LabelPlaceholder"),
                Text = Res.AbleCardConfirmedMemberText,
                TextColor = (Color)LookupResource("TypographySecond"),
                VerticalOptions = LayoutOptions.Start
            };
            memberStack.Children.Add(confirmedMemberLabel);

            var firstNameSpan = new Span();
            firstNameSpan.SetBinding(Span.TextProperty, "FirstName");
            var lastNameSpan = new Span();
            lastNameSpan.SetBinding(Span.TextProperty, "LastName");

            var nameLabel = new Label
            {
                FontSize = 24,
                HorizontalOptions = LayoutOptions.Center,
                Style = (Style)LookupResource("LabelPlaceholder"),
                Text = Res.NameSurnameText,
                TextColor = (Color)LookupResource("TypographyMain"),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            nameLabel.FormattedText = new FormattedString
            {
                Spans =
                {
                    firstNameSpan,
                    new Span { Text = " " },
                    lastNameSpan
                }
            };
            memberStack.Children.Add(nameLabel);

            var memberLogoImage = new SvgCachedImage
            {
                Aspect = Aspect.AspectFit,
                HeightRequest = 100,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Source = EmbeddedImage("logo_blue.svg")
            };
            memberStack.Children.Add(memberLogoImage);

            memberOuterStack.Children.Add(memberStack);
            cardContentGrid.Children.Add(memberOuterStack);

            var backgroundImage = new SvgCachedImage
            {
                Margin = new Thickness(-2),
                Aspect = Aspect.AspectFill,
                HeightRequest = 110,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Source = EmbeddedImage("ablecard_background.svg")
            };
            Grid.SetRow(backgroundImage, 2);
            cardContentGrid.Children.Add(backgroundImage);

            cardFrame.Content = cardContentGrid;
            cardGrid.Children.Add(cardFrame);

            var discountsButton = CreateDetailsButton(Res.DorvaTecDiscountsButtonText);
            Grid.SetRow(discountsButton, 1);
            cardGrid.Children.Add(discountsButton);

            return cardGrid;
        }

        private AdvancedActionButton CreateDetailsButton(string text)
        {
            var button = new AdvancedActionButton
            {
                BackgroundColor = (Color)LookupResource("White"),
                BorderColor = (Color)LookupResource("PrimaryDarkBlue")
            };
            button.SetBinding(AdvancedActionButton.CommandProperty, "GoSeeDetails");
            button.SideIconSource = (string)LookupResource("Info");
            button.SetValue(AdvancedActionButton.TextProperty, text);
            button.TextColor = (Color)LookupResource("PrimaryDarkBlue");
            return button;
        }

        private object LookupResource(string key)
        {
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }

        private static ImageSource EmbeddedImage(string source)
        {
            var extension = new EmbeddedExtension { Source = source };
            return ((IMarkupExtension<ImageSource>)extension).ProvideValue(null);
        }
    }
}
