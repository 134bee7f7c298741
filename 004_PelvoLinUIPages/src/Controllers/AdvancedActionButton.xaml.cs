/*
 * A tappable frame that shows a label and a side icon and runs a command when tapped. Each
 * bindable property has a change callback that copies the new value into the LabelText or Icon
 * child from the XAML, or rebuilds the frame's tap recognizer. The CLR properties only wrap
 * GetValue and SetValue, so XAML bindings and code setters both go through the same callbacks.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Controllers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AdvancedActionButton : Frame
    {
        /// <summary>
        /// The callback runs only on a change, and newValue as string gives null for a non-string
        /// value, which clears the label.
        /// </summary>
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create("Text", typeof(string), typeof(AdvancedActionButton), "", BindingMode.OneWay, null,
                (bindable, value, newValue) => { (bindable as AdvancedActionButton).LabelText.Text = newValue as string; });

        /// <summary>
        /// One color drives both children, so the label and the icon always share a color; the
        /// default is Black.
        /// </summary>
        public static readonly BindableProperty TextColorProperty =
            BindableProperty.Create("TextColor", typeof(Color), typeof(AdvancedActionButton), Color.Black, BindingMode.OneWay, null,
                (bindable, value, newValue) =>
                {
                    (bindable as AdvancedActionButton).LabelText.TextColor = (Color)newValue;
                    (bindable as AdvancedActionButton).Icon.TextColor = (Color)newValue;
                });

        /// <summary>
        /// The string becomes the Icon child's Text, so the icon is shown as text, not loaded as an
        /// image.
        /// </summary>
        public static readonly BindableProperty SideIconSourceProperty =
            BindableProperty.Create("SideIconSource", typeof(string), typeof(AdvancedActionButton), null, BindingMode.TwoWay, null,
                (bindable, value, newValue) => { (bindable as AdvancedActionButton).Icon.Text = newValue as string; });

        /// <summary>
        /// The tap parameter is copied when Command is set, so a later CommandParameter change does
        /// not reach the tap; set CommandParameter before Command. Each change of Command replaces
        /// the earlier recognizer.
        /// </summary>
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create("Command", typeof(ICommand), typeof(AdvancedActionButton), null, BindingMode.OneWay,
                propertyChanged: (bindable, oldValue, newValue) =>
                {
                    (bindable as AdvancedActionButton).GestureRecognizers.Clear();
                    (bindable as AdvancedActionButton).GestureRecognizers.Add(new TapGestureRecognizer()
                    {
                        Command = (ICommand)newValue,
                        CommandParameter = (bindable as AdvancedActionButton).CommandParameter
                    });
                });

        /// <summary>
        /// There is no change callback here; the value is only read inside the Command callback.
        /// </summary>
        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create("CommandParameter", typeof(object), typeof(AdvancedActionButton), null, BindingMode.OneWay);

        public AdvancedActionButton()
        {
            // This creates the named LabelText and Icon children that every change callback above
            // writes to.
            InitializeComponent();
        }

        /// <summary>
        /// Set only through SetValue, so the TextProperty callback keeps LabelText in sync.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set { SetValue(TextColorProperty, value); }
        }
        public string SideIconSource
        {
            get { return (string)GetValue(SideIconSourceProperty); }
            set { SetValue(SideIconSourceProperty, value); }
        }
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
        public object CommandParameter
        {
            get { return (object)GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }
    }
}
