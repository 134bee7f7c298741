/*
 * Builds a rounded sign-in button from two nested frames: the grey outer frame shows as a border
 * around a white inner frame that holds a 24-unit logo beside a centred label. The Text and Source
 * bindable properties push each new value into the label and the image through their change
 * callbacks. Command is read only when the frame is tapped.
 */
using System.Windows.Input;
using FFImageLoading.Forms;
using Xamarin.Forms;

namespace PelvoLin.UI.Pages.Controllers
{
    /// <summary>
    /// A sign-in button in the look of the Facebook one on the landing page: a grey-bordered white
    /// frame with the service's logo and the text; a tap runs Command.
    /// </summary>
    public class SocialMediaButton : Frame
    {
        /// <summary>
        /// The callback copies each new value into the label; Xamarin.Forms does not run it for the
        /// default empty string, so the label starts with its own empty text.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(SocialMediaButton), string.Empty, BindingMode.OneWay, propertyChanged: (bindable, value, newValue) =>
        {
            ((SocialMediaButton)bindable).textLabel.Text = newValue as string;
        });

        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source), typeof(ImageSource), typeof(SocialMediaButton), null, BindingMode.OneWay, propertyChanged: (bindable, value, newValue) =>
        {
            ((SocialMediaButton)bindable).logo.Source = newValue as ImageSource;
        });

        /// <summary>
        /// This has no change callback because the tap handler reads the current Command on every
        /// tap, so rebinding it needs no extra wiring.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(SocialMediaButton), null, BindingMode.OneWay);

        private readonly Label textLabel;
        private readonly CachedImage logo;

        public SocialMediaButton()
        {
            HasShadow = false;
            Margin = new Thickness(0);
            // Padding 1 here plus the inner frame's margin 1 leaves a two-unit band of this
            // frame's grey background around the white inner frame, and that band draws as the
            // border.
            Padding = new Thickness(1);
            CornerRadius = 5;
            SetDynamicResource(BorderColorProperty, "PrimaryGrey");
            SetDynamicResource(BackgroundColorProperty, "PrimaryGrey");

            // AspectFill scales the logo to cover its 24 by 24 box and crops whatever does not
            // fit.
            logo = new CachedImage { Aspect = Aspect.AspectFill, HeightRequest = 24, WidthRequest = 24, HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Center };

            textLabel = new Label { FontSize = 19, HorizontalOptions = LayoutOptions.FillAndExpand, HorizontalTextAlignment = TextAlignment.Center };
            textLabel.SetDynamicResource(StyleProperty, "LabelCustomButton");

            var inner = new Frame
            {
                CornerRadius = 5,
                Margin = new Thickness(1),
                HasShadow = false,
                Padding = new Thickness(14),
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.Center,
                    Children = { logo, textLabel }
                }
            };
            inner.SetDynamicResource(BackgroundColorProperty, "White");
            Content = inner;

            GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    // With a null Command, or one whose CanExecute(null) is false, the tap does
                    // nothing.
                    if (Command != null && Command.CanExecute(null))
                        Command.Execute(null);
                })
            });
        }

        public string Text
        {
            get => (string)GetValue(TextProperty);
            set => SetValue(TextProperty, value);
        }

        public ImageSource Source
        {
            get => (ImageSource)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }
    }
}
