/*
 * A search box built on a Frame around a XAML-defined Entry and close icon. Tapping the icon
 * clears the typed text, the Placeholder bindable property is copied onto the Entry, and
 * Entry_Focused passes the focus state to a bound FocusedCommand.
 */
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Controllers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchController : Frame
    {
        public SearchController()
        {
            InitializeComponent();

            // InitializeComponent must run first so that CloseIcon and Entry exist before the tap
            // handler is attached.
            CloseIcon.GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    this.Entry.Text = string.Empty;
                })
            });
        }

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }

        public ICommand FocusedCommand
        {
            get => (ICommand)GetValue(FocusedCommandProperty);
            set => SetValue(FocusedCommandProperty, value);
        }

        /// <summary>
        /// Defaults to an empty string; the change callback pushes each new value onto the inner
        /// Entry's placeholder.
        /// </summary>
        public static readonly BindableProperty PlaceholderProperty =
            BindableProperty.Create(nameof(Placeholder),
                typeof(string), typeof(SearchController), "",
                propertyChanged: (bindable, value, newValue) =>
                {
                    ((SearchController)bindable).Entry.Placeholder = newValue as string;
                });

        public static readonly BindableProperty FocusedCommandProperty = BindableProperty.Create(nameof(FocusedCommand), typeof(ICommand), typeof(SearchController));

        private void Entry_Focused(object sender, FocusEventArgs e)
        {
            // With no command bound, the focus event is ignored; otherwise e.IsFocused is the
            // command parameter, true when focus is gained.
            if (FocusedCommand != null)
            {
                FocusedCommand.Execute(e.IsFocused);
            }
        }
    }
}
