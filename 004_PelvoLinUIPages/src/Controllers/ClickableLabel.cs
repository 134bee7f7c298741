/*
 * A tappable form field built in code: a placeholder label stacked above a frame that holds the
 * value text and an icon. Three bindable string properties push each new value straight into one
 * inner label from their propertyChanged callbacks. Command, by contrast, is read only when a tap
 * happens. Colours and the placeholder style come from dynamic resources, so they follow any
 * change to those resources at runtime.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace PelvoLin.UI.Pages.Controllers
{
    /// <summary>
    /// A field that is picked rather than typed: it looks like CommonEntry (placeholder above, the
    /// text in a frame) with an icon glyph on the right, and a tap anywhere runs Command.
    /// </summary>
    public class ClickableLabel : StackLayout
    {
        /// <summary>
        /// The callback copies each new value into textLabel. The string.Empty default raises no
        /// callback, which matches the empty inner label.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(ClickableLabel), string.Empty, BindingMode.OneWay, propertyChanged: (bindable, value, newValue) =>
        {
            ((ClickableLabel)bindable).textLabel.Text = newValue as string;
        });

        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(ClickableLabel), null, BindingMode.OneWay, propertyChanged: (bindable, value, newValue) =>
        {
            ((ClickableLabel)bindable).placeholderLabel.Text = newValue as string;
        });

        /// <summary>
        /// The icon is drawn in the FontAwesomeSolid font, so RightIcon takes a glyph character
        /// rather than an image name.
        /// </summary>
        public static readonly BindableProperty RightIconProperty = BindableProperty.Create(nameof(RightIcon), typeof(string), typeof(ClickableLabel), null, BindingMode.OneWay, propertyChanged: (bindable, value, newValue) =>
        {
            ((ClickableLabel)bindable).iconLabel.Text = newValue as string;
        });

        /// <summary>
        /// Has no propertyChanged callback; the tap handler fetches the current Command on every
        /// tap, so rebinding needs no extra wiring.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ClickableLabel), null, BindingMode.OneWay);

        /// <summary>
        /// Created once in the constructor; the property callbacks write into these labels.
        /// </summary>
        private readonly Label placeholderLabel;
        private readonly Label textLabel;
        private readonly Label iconLabel;

        public ClickableLabel()
        {
            // With zero spacing, only the placeholder's 5-unit vertical margin separates it from
            // the frame.
            Spacing = 0;

            placeholderLabel = new Label { Margin = new Thickness(0, 5) };
            // Applies the LabelPlaceholder style by resource key and applies it again whenever
            // that resource changes.
            placeholderLabel.SetDynamicResource(StyleProperty, "LabelPlaceholder");

            // FillAndExpand gives the text all the spare width, which pushes the icon to the right
            // end of the row.
            textLabel = new Label { FontSize = 17, Margin = new Thickness(5, 0), HorizontalOptions = LayoutOptions.FillAndExpand, VerticalOptions = LayoutOptions.Center };
            textLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryDarkBlue");

            iconLabel = new Label { FontFamily = "FontAwesomeSolid", FontSize = 22, HorizontalOptions = LayoutOptions.End, VerticalOptions = LayoutOptions.Center };
            iconLabel.SetDynamicResource(Label.TextColorProperty, "PrimaryGrey");

            var frame = new Frame
            {
                Padding = new Thickness(10),
                CornerRadius = 8,
                HasShadow = false,
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Content = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    Children = { textLabel, iconLabel }
                }
            };
            frame.SetDynamicResource(BackgroundColorProperty, "White");
            frame.SetDynamicResource(Frame.BorderColorProperty, "Background300");

            Children.Add(placeholderLabel);
            Children.Add(frame);

            // The recognizer sits on the whole stack, so a tap on the placeholder, the text or the
            // icon triggers it.
            GestureRecognizers.Add(new TapGestureRecognizer
            {
                Command = new Command(() =>
                {
                    // Does nothing when there is no Command or CanExecute(null) is false. The
                    // command always receives null as its parameter.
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

        public string Placeholder
        {
            get => (string)GetValue(PlaceholderProperty);
            set => SetValue(PlaceholderProperty, value);
        }

        public string RightIcon
        {
            get => (string)GetValue(RightIconProperty);
            set => SetValue(RightIconProperty, value);
        }

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }
    }
}
