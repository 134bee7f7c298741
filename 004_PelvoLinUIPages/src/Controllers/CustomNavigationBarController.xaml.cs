/*
 * Draws a custom navigation bar as a Grid whose bindable properties copy each new value into named
 * child elements built by the XAML: the title text, the right icon's text and font, the back
 * arrow's visibility, and the tap commands for both sides. A change callback runs only when a
 * value actually changes. So a property left at its default leaves its child as the XAML declares
 * it. The constructor must build those children before any callback can run.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Controllers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CustomNavigationBarController : Grid
    {
        /// <summary>
        /// The cast in the callback holds because only this control registers the property. With
        /// string.Empty as the default, the title label keeps its XAML text until a different title
        /// is bound, and setting null clears it.
        /// </summary>
        public static readonly BindableProperty BarTitleProperty =
            BindableProperty.Create(nameof(BarTitle), typeof(string), typeof(CustomNavigationBarController), string.Empty, BindingMode.OneWay, null, (bindable, value, newValue) =>
            {
                var control = (CustomNavigationBarController)bindable;
                control.Title.Text = newValue as string;
            });

        /// <summary>
        /// The font family goes to the right icon label only. While it stays at the null default,
        /// the label keeps the font its XAML gives it.
        /// </summary>
        public static readonly BindableProperty RightIconFontProperty =
            BindableProperty.Create(nameof(RightIconFont), typeof(string), typeof(CustomNavigationBarController), null, BindingMode.TwoWay, null, (bindable, value, newValue) =>
            {
                var control = (CustomNavigationBarController)bindable;
                control.RightIconLabel.FontFamily = newValue as string;
            });

        /// <summary>
        /// This sets only the label's text, because its font is controlled separately through
        /// RightIconFont.
        /// </summary>
        public static readonly BindableProperty RightIconProperty =
            BindableProperty.Create(nameof(RightIcon), typeof(string), typeof(CustomNavigationBarController), string.Empty, BindingMode.OneWay, null, (bindable, value, newValue) =>
            {
                var control = (CustomNavigationBarController)bindable;
                control.RightIconLabel.Text = newValue as string;
            });

        /// <summary>
        /// The tap area gets a recognizer only when a command is set, because the change callback
        /// does not run for the null default. Each later change replaces it, so a tap runs only the
        /// current command.
        /// </summary>
        public static readonly BindableProperty RightIconCommandProperty =
            BindableProperty.Create(nameof(RightIconCommand), typeof(ICommand), typeof(CustomNavigationBarController), null, BindingMode.OneWay, null, (bindable, value, newValue) =>
            {
                var control = (CustomNavigationBarController)bindable;
                control.RightIconTapArea.GestureRecognizers.Clear();
                // Setting the command back to null still adds a recognizer, but it has no command,
                // so a tap then does nothing.
                control.RightIconTapArea.GestureRecognizers.Add(new TapGestureRecognizer { Command = (ICommand)newValue });
            });

        /// <summary>
        /// The default of false does not trigger the callback, so LeftIcon stays as visible as the
        /// XAML makes it. Only after true has been set does a later false hide it.
        /// </summary>
        public static readonly BindableProperty BackArrowVisibilityProperty =
            BindableProperty.Create(nameof(BackArrowVisibility), typeof(bool), typeof(CustomNavigationBarController), false, BindingMode.OneWay, null, (bindable, value, newValue) =>
            {
                var control = (CustomNavigationBarController)bindable;
                control.LeftIcon.IsVisible = (bool)newValue;
            });

        /// <summary>
        /// Same rule as the right icon: each command change replaces the left tap area's
        /// recognizer.
        /// </summary>
        public static readonly BindableProperty BackArrowCommandProperty =
            BindableProperty.Create(nameof(BackArrowCommand), typeof(ICommand), typeof(CustomNavigationBarController), null, BindingMode.OneWay, null, (bindable, value, newValue) =>
            {
                var control = (CustomNavigationBarController)bindable;
                control.LeftIconTapArea.GestureRecognizers.Clear();
                control.LeftIconTapArea.GestureRecognizers.Add(new TapGestureRecognizer { Command = (ICommand)newValue });
            });


        public CustomNavigationBarController()
        {
            // This call must stay in the constructor: it creates the named children that every
            // change callback writes to, and without them those callbacks would throw.
            InitializeComponent();
        }

        /// <summary>
        /// Each wrapper goes through GetValue and SetValue, so bindings, styles and the change
        /// callbacks above all see one stored value.
        /// </summary>
        public string BarTitle { get => (string)GetValue(BarTitleProperty); set => SetValue(BarTitleProperty, value); }
        public string RightIconFont { get => (string)GetValue(RightIconFontProperty); set => SetValue(RightIconFontProperty, value); }
        public string RightIcon { get => (string)GetValue(RightIconProperty); set => SetValue(RightIconProperty, value); }
        public ICommand RightIconCommand { get => (ICommand)GetValue(RightIconCommandProperty); set => SetValue(RightIconCommandProperty, value); }
        public bool BackArrowVisibility { get => (bool)GetValue(BackArrowVisibilityProperty); set => SetValue(BackArrowVisibilityProperty, value); }
        public ICommand BackArrowCommand { get => (ICommand)GetValue(BackArrowCommandProperty); set => SetValue(BackArrowCommandProperty, value); }
    }
}
