/*
 * A Grid-based panel slides its content frame up from below when shown and back down when closed.
 * Bindable properties push a title, subtitle, background color, status color and hosted layout
 * into named child elements declared in the XAML. Assigning the hosted layout also moves the frame
 * below the visible area, by the container's requested height or the display height, so that
 * becoming visible can animate its vertical translation back to 0. A full-screen flag, read only
 * at that moment, hides the top bar and stretches the frame, and tapping close slides the frame
 * down before hiding the whole grid.
 */
using System;
using System.ComponentModel;
using PelvoLin.Core.Enums;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Controllers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BottopUpLayout : Grid
    {
        public BottopUpLayout()
        {
            // The property callbacks below write to named elements created here, so this call must
            // come before anything else touches them.
            InitializeComponent();

            // The control listens to its own property changes so that every switch to visible
            // starts the slide-in animation.
            PropertyChanged += BottopUpLayout_PropertyChanged;
        }

        private void BottopUpLayout_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            // Only the change to visible is handled here. Hiding is done by the close handler once
            // its own animation has finished, so the later false value passes through this check
            // untouched.
            if (e.PropertyName == nameof(IsVisible) && IsVisible)
            {
                // The animation is not awaited, so the full-screen adjustments below apply at once
                // while the frame is still sliding. For example, after content with HeightRequest
                // 300 is set, TranslationY runs from 300 to 0 over transitionInterval.
                ContentFrame.TranslateTo(ContentFrame.X, 0, transitionInterval);

                // IsFullScreen has no change callback, so a new value takes effect only at the
                // next show, and nothing here restores the top bar or the frame's look when it is
                // false.
                if (IsFullScreen)
                {
                    topBar.IsVisible = false;
                    LayoutContentContainer.VerticalOptions = LayoutOptions.FillAndExpand;
                    ContentFrame.VerticalOptions = LayoutOptions.FillAndExpand;
                    ContentFrame.Padding = new Thickness(0, 10);
                    ContentFrame.CornerRadius = 0;
                }
            }
        }

        #region BindableProperties

        /// <summary>
        /// Its callback fills the title label, and any assignment also shows the close icon.
        /// </summary>
        public static readonly BindableProperty LayoutTitleProperty =
            BindableProperty.Create(propertyName: nameof(LayoutTitle),
                                    returnType: typeof(string),
                                    declaringType: typeof(BottopUpLayout),
                                    defaultValue: string.Empty,
                                    defaultBindingMode: BindingMode.OneWay,
                                    propertyChanged: (bindable, value, newValue) =>
                                    {

                                        var control = (BottopUpLayout)bindable;
                                        control.LayoutTitleLabel.Text = newValue as string;
                                        // The close handler acts only while this icon is visible.
                                        control.CloseIcon.IsVisible = true;
                                    });

        public string LayoutTitle
        {
            get { return (string)GetValue(LayoutTitleProperty); }
            set { SetValue(LayoutTitleProperty, value); }
        }

        /// <summary>
        /// Only the content frame is recolored, not the grid itself.
        /// </summary>
        public static readonly BindableProperty LayoutBackgroundColorProperty =
           BindableProperty.Create(propertyName: nameof(LayoutBackgroundColor),
                                   returnType: typeof(Color),
                                   declaringType: typeof(BottopUpLayout),
                                   defaultValue: Color.Transparent,
                                   defaultBindingMode: BindingMode.OneWay, 
                                   propertyChanged: (bindable, value, newValue) =>
                                   {

                                       var control = (BottopUpLayout)bindable;

                                       Color bcolor = (Color)newValue;

                                       control.ContentFrame.BackgroundColor = bcolor;
                                   });

        public Color LayoutBackgroundColor
        {
            get { return (Color)GetValue(LayoutBackgroundColorProperty); }
            set { SetValue(LayoutBackgroundColorProperty, value); }
        }

        /// <summary>
        /// The callback does not run for the default END value, so the status box keeps its XAML
        /// color until PinStatus is actually assigned.
        /// </summary>
        public static readonly BindableProperty PinStatusProperty =
          BindableProperty.Create(propertyName: nameof(PinStatus),
                                  returnType: typeof(PinStatusEnum),
                                  declaringType: typeof(BottopUpLayout), 
                                  defaultValue: PinStatusEnum.END,
                                  defaultBindingMode: BindingMode.OneWay,
                                  propertyChanged: (bindable, value, newValue) =>
                                  {

                                      var control = (BottopUpLayout)bindable;

                                      PinStatusEnum pinStatus = (PinStatusEnum)newValue;

                                      var statusView = control.StatusViewBox;

                                      // NEXT gives green, END gives transparent, and any other
                                      // value gives red.
                                      statusView.BackgroundColor = pinStatus == PinStatusEnum.NEXT ? Color.Green :
                                                                   pinStatus == PinStatusEnum.END ? Color.Transparent :
                                                                   Color.Red;
                                  });

        public PinStatusEnum PinStatus
        {
            get { return (PinStatusEnum)GetValue(PinStatusProperty); }
            set { SetValue(PinStatusProperty, value); }
        }


        /// <summary>
        /// Read only by the visibility handler, so it has no change callback of its own.
        /// </summary>
        public static readonly BindableProperty IsFullScreenProperty =
           BindableProperty.Create(propertyName: nameof(IsFullScreen),
                                   returnType: typeof(bool),
                                   declaringType: typeof(BottopUpLayout),
                                   defaultValue: false,
                                   defaultBindingMode: BindingMode.OneWay);

        public bool IsFullScreen
        {
            get { return (bool)GetValue(IsFullScreenProperty); }
            set { SetValue(IsFullScreenProperty, value); }
        }

        public static readonly BindableProperty LayoutSubTitleProperty =
            BindableProperty.Create(propertyName: nameof(LayoutSubTitle),
                                    returnType: typeof(string),
                                    declaringType: typeof(BottopUpLayout),
                                    defaultValue: string.Empty,
                                    defaultBindingMode: BindingMode.OneWay,
                                    propertyChanged: (bindable, value, newValue) =>
                                    {

                                        var control = (BottopUpLayout)bindable;
                                        control.LayoutSubTitleLabel.Text = newValue as string;
                                        // The subtitle label is shown on any assignment, even an
                                        // empty string.
                                        control.LayoutSubTitleLabel.IsVisible = true;
                                    });

        public string LayoutSubTitle
        {
            get { return (string)GetValue(LayoutSubTitleProperty); }
            set { SetValue(LayoutSubTitleProperty, value); }
        }

        /// <summary>
        /// Its callback hosts the given layout and sets the frame's starting offset for the next
        /// slide-in.
        /// </summary>
        public static readonly BindableProperty LayoutContentProperty =
           BindableProperty.Create(propertyName: nameof(LayoutContent),
                                   returnType: typeof(Layout),
                                   declaringType: typeof(BottopUpLayout),
                                   defaultValue: null, 
                                   defaultBindingMode: BindingMode.OneWay,
                                   propertyChanged: (bindable, value, newValue) =>
                                   {
                                       var control = (BottopUpLayout)bindable;
                                       // Each assignment replaces the previous layout, and a null
                                       // value leaves the container empty.
                                       control.LayoutContentContainer.Children.Clear();
                                       if (newValue != null)
                                           control.LayoutContentContainer.Children.Add(newValue as Layout);
                                       // The frame is parked below view by the container's
                                       // HeightRequest when one is set. For example, 400 gives
                                       // TranslationY 400. While HeightRequest is unset (-1), the
                                       // display height from DeviceDisplay is used instead.
                                       control.ContentFrame.TranslationY = control.LayoutContentContainer.HeightRequest > 0? 
                                                                            control.LayoutContentContainer.HeightRequest :
                                                                            DeviceDisplay.MainDisplayInfo.Height;
                                   });

        public Layout LayoutContent
        {
            get { return (Layout)GetValue(LayoutContentProperty); }
            set { SetValue(LayoutContentProperty, value); }
        }
        #endregion

        #region Methods
        async void CloseButton_Tapped(object sender, EventArgs e)
        {

            if (CloseIcon.IsVisible)
            {
                // The frame moves down from its current Y by the container's HeightRequest. The
                // call is awaited so the grid is hidden only after the slide-out ends, because
                // hiding earlier would cut the animation off.
                await ContentFrame.TranslateTo(ContentFrame.X, ContentFrame.Y + LayoutContentContainer.HeightRequest , transitionInterval);
                IsVisible = false;
            }
        }
        #endregion

        #region Fields
         /// <summary>
         /// Duration in milliseconds shared by the slide-in and slide-out animations. It is a uint
         /// because TranslateTo takes the length in that type.
         /// </summary>
         uint transitionInterval = 250;
        #endregion
    }
}
