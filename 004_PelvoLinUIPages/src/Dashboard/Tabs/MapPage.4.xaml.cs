using System;
using System.Collections.Generic;
using PelvoLin.Core.ViewModels;
using PelvoLin.UI.Pages.Controllers;
using PelvoLin.UI.Pages.Items;
using PelvoLin.UI.Pages.Pins;
using PelvoLin.UI.Standard.Gestures;
using FFImageLoading.Forms;
using MvvmCross;
using MvvmCross.Base;
using MvvmCross.Binding.BindingContext;
using MvvmCross.Forms.Bindings;
using MvvmCross.Forms.Views;
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;
using Xamarin.Forms.Xaml;
using System.Linq;

namespace PelvoLin.UI.Pages.Dashboard.Tabs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MapPage : MvxContentView<MapViewModel>
    {
        private readonly DataTemplate FilterItemTemplate = new DataTemplate(() => CreateFilterItem(false));

        private readonly DataTemplate ExpandedFilterItemTemplate = new DataTemplate(() => CreateFilterItem(true));

        public MapPage()
        {
            InitializeComponent();

            MessagingCenter.Subscribe<PullToRefreshView, Tuple<double, double>>(this, Helpers.Constants.PullToRefresh.Scrolled, (sender, obj) =>
            {
                // Reacts only when a fifth of the reported pull distance falls between 94 and 106,
                // then uses that fifth as the top and bottom margin of the grid. A pull of 500
                // gives a margin of 100; a pull of 600 gives 120 and is ignored.
                if (obj.Item2 / 5 <= 106 && obj.Item2 / 5 >= 94)
                    grid.Margin = new Thickness(0, obj.Item2 / 5);
            });

            MessagingCenter.Subscribe<Filter, bool>(this, Helpers.Constants.Messages.CanChangeStatus,
                (sender, obj) =>
                {
                    // While the grid is shown, a blocked status dims both the list and the grid to
                    // 0.3. An allowed status restores the list to 0.5 and the grid to 1. The 0.3
                    // check skips dimming when the list is already dimmed.
                    if (scrollView.Opacity != 0.3 && obj == false && grid.IsVisible)
                        (scrollView.Opacity, grid.Opacity) = (0.3, 0.3);
                    else if (obj == true && grid.IsVisible)
                        (scrollView.Opacity, grid.Opacity) = (0.5, 1);
                    
                });
            MessagingCenter.Subscribe<Filter, bool>(this, Helpers.Constants.Messages.IsLoading,
                (sender, obj) =>
                {
                    // The spinner and the list are never visible together, and the empty-state
                    // label is hidden in both states.
                    if (obj == false)
                        (Loading.IsVisible, scrollView.IsVisible, Loading.IsRunning, noItems.IsVisible) = (false, true, false, false);
                    else
                    {
                        (Loading.IsVisible, scrollView.IsVisible, Loading.IsRunning, noItems.IsVisible) = (true, false, true, false);
                    }
                });
            MessagingCenter.Subscribe<Filter, string>(this, Helpers.Constants.Messages.RefreshPins,
                (sender, obj) =>
                {
                    // The map is rebuilt from ViewModel.Pins on every refresh, so the tapped-book
                    // state and the cluster pins added further down do not carry over between
                    // refreshes.
                    Map.Pins.Clear();
                    foreach (var pin in ViewModel.Pins)
                    {
                        Map.Pins.Add(new CustomPin
                        {
                            Position = pin.Position,
                            Label = pin.Label,
                            Pin = pin.Pin,
                            Book = pin.Book,
                            Marker = pin.Marker,
                            Id = pin.Id
                        });
                        // The handler is attached once for every non-free book on every refresh,
                        // so after several refreshes a single tap can run Map_PinTapped more than
                        // once. Its early return on a visible panel depends on that.
                        if(!pin.Book.IsFree)
                            Map.PinTapped += Map_PinTapped;
                    }

                    // Repeats the CanChangeStatus rule so the dimming also matches the view model
                    // after the pins have been rebuilt.
                    if(scrollView.Opacity != 0.3 && ViewModel.CanChangeStatus == false && grid.IsVisible)
                        (scrollView.Opacity, grid.Opacity) = (0.3, 0.3);
                    else if(ViewModel.CanChangeStatus == true && grid.IsVisible)
                        (scrollView.Opacity, grid.Opacity) = (0.5, 1);

                    // Count is never negative, so this block always runs, even when there are no
                    // clusters.
                    if (ViewModel.Clusters.Count >= 0)
                    {
                        // Every pin already on the map is moved to the current camera target.
                        foreach (var book in Map.Pins)
                            book.Position = book.Position = new Xamarin.Forms.GoogleMaps.Position(Map.CameraPosition.Target.Latitude,
                                 Map.CameraPosition.Target.Longitude);
                        // Center becomes false once the first book has been handled. Only the
                        // first book in ViewModel.Pins is matched against clusters or added as a
                        // plain pin.
                        bool Center = true;

                        // Collects the ids of books that are already in a cluster or already
                        // placed, so no book is added twice.
                        List<int> Without = new List<int>();
                        foreach (var book in ViewModel.Pins)
                        {
                            bool Sent1 = false;
                            foreach (var cluster in ViewModel.Clusters)
                            {
                                foreach (var id in cluster.Books)
                                {
                                    if (Center)
                                    {
                                        if (book.Id == id.Id)
                                        {
                                            Without.Add(book.Id);
                                            Sent1 = true;
                                            // Moves the view-model pin to the position of its
                                            // cluster. The CustomPin already created from it is a
                                            // separate object and keeps the position given
                                            // earlier.
                                            book.Position = new Xamarin.Forms.GoogleMaps.Position(cluster.Position.Latitude,
                                                cluster.Position.Longitude);
                                        }
                                    }
                                }


                                // A book that belongs to no cluster seen so far gets its own plain
                                // pin. Without stops that pin from being added again when the next
                                // clusters are checked.
                                if (Center == true && Sent1 == false && !Without.Contains(book.Id))
                                {
                                    Pin newPin = new Pin()
                                    {
                                        Position = book.Position,
                                        Label = book.Label,
                                        Type = PinType.Place,
                                        Icon = book.Pin,
                                        
                                    };
                                    Map.Pins.Add(newPin);
                                    Without.Add(book.Id);
                                }

                                        
                            }
                            if(Center == true) Center = false;
                        }

                        
                    }
                });
        }

        /// <summary>
        /// Builds one filter entry bound to a CommonSelectableListItemViewModel. Passing true makes
        /// the entry fill the full width. IsSelected is two-way, so a tap writes the selection back
        /// to the item.
        /// </summary>
        private static FilterSelectableView CreateFilterItem(bool fullExpandHorizontaly)
        {
            var view = new FilterSelectableView();
            view.SetBinding(FilterSelectableView.CommandProperty, nameof(CommonSelectableListItemViewModel.Command));
            view.SetBinding(FilterSelectableView.CommandParameterProperty, ".");
            if (fullExpandHorizontaly)
                view.SetValue(FilterSelectableView.FullExpandHorizontalyProperty, true);
            view.SetBinding(FilterSelectableView.IsSelectedProperty, nameof(CommonSelectableListItemViewModel.IsSelected), BindingMode.TwoWay);
            view.SetBinding(FilterSelectableView.SourceProperty, nameof(CommonSelectableListItemViewModel.Image));
            view.SetDynamicResource(VisualElement.StyleProperty, "SkeletonStyle");
            view.SetBinding(FilterSelectableView.TextProperty, nameof(CommonSelectableListItemViewModel.Name));
            return view;
        }

        private async void Map_PinTapped(object sender, Xamarin.Forms.GoogleMaps.PinClickedEventArgs e)
        {
            // Ignores taps while the detail panel is open, so the pin swap below cannot run twice
            // for one panel.
            if (detailsSet.IsVisible) return;

            // The tapped pin is cast to CustomPin, so every pin that can raise this event must be
            // a CustomPin.
            BooksImage.Source = e.Pin.Icon;
            ((CustomPin)e.Pin).Book.StateTapped = LocalizationResourceManager.Instance["Inspect"];
            ChoseBook.Icon = e.Pin.Icon;
            ChoseBook.Text = e.Pin.Label;
            (BookISBN.Text, BookISBN2.Text) = (((CustomPin)e.Pin).Book.ISBN, ((CustomPin)e.Pin).Book.ISBN2);
            LanguageBook.Text = ((CustomPin)e.Pin).Book.Language;
            AuthorBook.Text = ((CustomPin)e.Pin).Book.AuthorName;
            
            MapRedirect.BindingContext = ((CustomPin)e.Pin).Book;

            // The column widths only ever grow, so a long ISBN, author or language keeps its width
            // for later books.
            FrontCoverCol.Width = Math.Max(BookISBN.Width, FrontCoverCol.Width);
            AutorsCol.Width = Math.Max(AuthorsLabelCol.Width, AutorsCol.Width);
            LanguageCol.Width = Math.Max(LanguageColBase.Width, LanguageCol.Width);

            // Slides the panel up to 35 units below the full page height. After that, the checkout
            // line rises by 90.
            await detailsSet.TranslateTo(0, -scrollViewPage.Height + 35, 600, Easing.SpringOut);
            await CheckoutLine.TranslateTo(0, -90, 600, Easing.SpringOut);

            // Puts a plain pin at the tapped position in place of the CustomPin. That plain pin
            // carries no Book, so tapping it again would fail the cast above.
            Pin pin1 = new Pin();
            pin1.Position = e.Pin.Position;
            Map.Pins.Add(pin1);
            Map.Pins.Remove(e.Pin);
        }

        private async void OnBackButtonPressed(object sender, EventArgs e)
        {
            await detailsSet.TranslateTo(0, scrollViewPage.Height, 600, Easing.SpringOut);
            await CheckoutLine.TranslateTo(0, 0, 600, Easing.SpringOut);
        }

        async void OnTapGestureRecognizerTapped(System.Object sender, Xamarin.Forms.TappedEventArgs e)
        {
            await RedirectStack.TranslateTo(0, -0, 500, Easing.SpringOut);
        }

        async void TopReciprocal_Tapped(System.Object sender, Xamarin.Forms.TappedEventArgs e)
        {
            await RedirectStack.TranslateTo(0, scrollView.Height, 500, Easing.SpringOut);
        }

        public string Header => "Map";

        public async void OnScrollChanged(object sender, ScrolledEventArgs e)
        {
            // At the top of the scroll the header uses the dark palette with no border. Any other
            // offset switches it to the filter palette.
            if (e.ScrollY == 0)
                (SettingsPan.BackgroundColor, SettingsPan.BorderColor, LoadingBar.MinimumProgressColor, LoadingBar.ProgressColor) =
                       ((Color)Application.Current.Resources["Prussian blue"], Color.Transparent,
                       ((Color)Application.Current.Resources["Prussian blue"]), (Color)Application.Current.Resources["Dark viridian"]);
            else
            {
                SettingsPan.BackgroundColor = (Color)Application.Current.Resources["Filter"];
                SettingsPan.BorderColor = (Color)Application.Current.Resources["Inputs"];
                LoadingBar.MinimumProgressColor = ((Color)Application.Current.Resources["Filter"]);
                LoadingBar.ProgressColor = ((Color)Application.Current.Resources["FilterForeground"]);
            }

            
            (LoadingBar).Rotation = 0;
        }

        private void ClearThemes_Tapped(object sender, System.EventArgs e)
        {
            MessagingCenter.Send(this, Helpers.Constants.Messages.ClearFilter, sender);
        }

        private async void PanGestureRecognizer_PanUpdated_1(object sender, Xamarin.Forms.PanUpdatedEventArgs e)
        {
            if (e.StatusType == GestureStatus.Started)
            {
                // While a drag starts, the panel moves against the drag at about a fifth of its
                // distance. The checkout line is first capped at 105 and then follows the drag at
                // a much smaller rate.
                detailsSet.TranslationY += -0.2037 * e.TotalY;
                CheckoutLine.TranslationY = Math.Min(CheckoutLine.TranslationY, 105);
                CheckoutLine.TranslationY += 0.017952 * e.TotalY;
            }
            // On release, a panel still above one eighth of the page height below zero closes.
            // Otherwise it snaps back to the open position used in Map_PinTapped.
            if (e.StatusType == GestureStatus.Completed && detailsSet.TranslationY > -scrollViewPage.Height / 8)
            {
                await detailsSet.TranslateTo(0, scrollViewPage.Height, 600, Easing.SpringOut);
                await CheckoutLine.TranslateTo(0, 0, 600, Easing.SpringOut);
            }
            else if(e.StatusType == GestureStatus.Completed)
            {
                await detailsSet.TranslateTo(0, -scrollViewPage.Height + 35, 600, Easing.SpringOut);
                await CheckoutLine.TranslateTo(0, -90, 600, Easing.SpringOut);
            }
        }
    }
}
