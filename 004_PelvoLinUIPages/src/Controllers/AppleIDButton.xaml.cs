/*
 * A Frame-based control whose bindable Text property is copied into the LabelText element from its
 * XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Controllers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AppleIDButton : Frame
    {
        /// <summary>
        /// The change callback copies each new value into LabelText, but the empty default doesn't
        /// fire it.
        /// </summary>
        public static readonly BindableProperty TextProperty =
            BindableProperty.Create(propertyName: "Text", returnType: typeof(string), declaringType: typeof(AppleIDButton), defaultValue: "", defaultBindingMode: BindingMode.TwoWay, propertyChanged: (bindable, value, newValue) =>
            {
                (bindable as AppleIDButton).LabelText.Text = (newValue as string);
            });

        public AppleIDButton()
        {
            // Creates LabelText, which the Text callback writes to.
            InitializeComponent();
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
    }
}
