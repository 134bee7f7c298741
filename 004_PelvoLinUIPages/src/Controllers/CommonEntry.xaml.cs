/*
 * Wraps an inner Entry so that its text, focus, placeholder, keyboard, alignment and password
 * masking can be bound from outside. Each bindable property forwards its new value to the inner
 * entry, the placeholder label or the eye icon when it changes. Text flows both ways: setting Text
 * writes the entry, and the entry's own text changes write back to Text. Focus events from the
 * entry update IsFocusedEntry. Tapping the eye icon toggles masking once IsPassword has been
 * turned on.
 */
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Controllers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CommonEntry
    {
        /// <summary>
        /// Only a false value has an effect: it unfocuses the inner entry, while true does not
        /// focus it. Two-way binding lets a bound view model see the focus changes made by the
        /// entry's events.
        /// </summary>
        public static readonly BindableProperty IsFocusedEntryProperty = BindableProperty.Create(nameof(IsFocusedEntry), typeof(bool), typeof(CommonEntry), default(bool), BindingMode.TwoWay, propertyChanged: (bindable, value, newValue) =>
        {
            if (!(bool)newValue)
                ((CommonEntry)bindable).entry.Unfocus();
        });
        /// <summary>
        /// Setting Text writes entry.Text, whose change handler sets Text again to the same value.
        /// Setting an equal value raises no further change, which ends the round trip.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(CommonEntry), string.Empty, BindingMode.TwoWay, propertyChanged: (bindable, value, newValue) =>
        {
            ((CommonEntry)bindable).entry.Text = newValue as string;
        });
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(CommonEntry), null, BindingMode.OneWay, propertyChanged: (bindable, value, newValue) =>
        {
            ((CommonEntry)bindable).placeholder.Text = newValue as string;
        });
        public static readonly BindableProperty ShouldBehaveButtonProperty = BindableProperty.Create(nameof(ShouldBehaveButton), typeof(bool), typeof(CommonEntry), default(bool), BindingMode.OneWay, propertyChanged: (bindable, value, newValue) =>
        {
            ((CommonEntry)bindable).entry.InputTransparent = (bool)newValue;
        });
        /// <summary>
        /// Turning masking on shows the icon with the closed-eye glyph. Turning it off does not
        /// hide the icon, so it stays usable for toggling back.
        /// </summary>
        public static readonly BindableProperty IsPasswordProperty = BindableProperty.Create(nameof(IsPassword), typeof(bool), typeof(CommonEntry), default(bool), BindingMode.OneWay, propertyChanged: (bindable, value, newValue) =>
        {
            ((CommonEntry)bindable).entry.IsPassword = (bool)newValue;
            if ((bool)newValue)
            {
                ((CommonEntry)bindable).passwordIcon.Text = Application.Current.Resources["ClosedEye"] as string;
                ((CommonEntry)bindable).passwordIcon.IsVisible = true;
            }
        });
        public static readonly BindableProperty KeyboardProperty = BindableProperty.Create(nameof(Keyboard), typeof(Keyboard), typeof(CommonEntry), Keyboard.Default, BindingMode.OneWay, propertyChanged: (bindable, value, newValue) =>
        {
            ((CommonEntry)bindable).entry.Keyboard = (Keyboard)newValue;
        });
        public static readonly BindableProperty HorizontalTextAlignmentProperty = BindableProperty.Create(nameof(HorizontalTextAlignment), typeof(TextAlignment), typeof(CommonEntry), TextAlignment.Start, BindingMode.OneWay, propertyChanged: (bindable, value, newValue) =>
        {
            ((CommonEntry)bindable).entry.HorizontalTextAlignment = (TextAlignment)newValue;
        });

        public CommonEntry()
        {
            // The inner entry and icon only exist after this call, so the handlers must be
            // attached afterwards.
            InitializeComponent();
            entry.PropertyChanged += EntryPropertyChanged;
            entry.Unfocused += Entry_Unfocused;
            entry.Focused += Entry_Focused;
        }

        private void Entry_Focused(object sender, FocusEventArgs e)
        {
            // Keeps the wrapper's focus state in step with the inner entry.
            Focus();
            IsFocusedEntry = true;
        }

        private void Entry_Unfocused(object sender, FocusEventArgs e)
        {
            Unfocus();
            IsFocusedEntry = false;
            // A numeric field left blank falls back to zero. For example, clearing it to "" and
            // leaving it sets Text to "0", which the Text change handler then writes back into the
            // entry.
            if (Keyboard == Keyboard.Numeric && string.IsNullOrWhiteSpace(Text))
            {
                Text = "0";
            }
        }

        private void EntryPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Mirrors the typed text into Text. The return skips the password check for text
            // changes.
            if (e.PropertyName == Entry.TextProperty.PropertyName)
            {
                Text = ((Entry)sender).Text;
                return;
            }
            // Re-applies the closed-eye icon when the inner entry's masking changes while
            // IsPassword is true.
            if (e.PropertyName == Entry.IsPasswordProperty.PropertyName && IsPassword)
            {
                passwordIcon.Text = Application.Current.Resources["ClosedEye"] as string;
                passwordIcon.IsVisible = true;
            }
        }

        public bool IsFocusedEntry
        {
            get => (bool)GetValue(IsFocusedEntryProperty);
            set => SetValue(IsFocusedEntryProperty, value);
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

        public bool ShouldBehaveButton
        {
            get => (bool)GetValue(ShouldBehaveButtonProperty);
            set => SetValue(ShouldBehaveButtonProperty, value);
        }

        public bool IsPassword
        {
            get => (bool)GetValue(IsPasswordProperty);
            set => SetValue(IsPasswordProperty, value);
        }

        public Keyboard Keyboard
        {
            get => (Keyboard)GetValue(KeyboardProperty);
            set => SetValue(KeyboardProperty, value);
        }

        public TextAlignment HorizontalTextAlignment
        {
            get => (TextAlignment)GetValue(HorizontalTextAlignmentProperty);
            set => SetValue(HorizontalTextAlignmentProperty, value);
        }

        /// <summary>
        /// Does nothing until the icon is visible, which only happens after IsPassword has been
        /// true. Each tap flips masking: going from true to false shows the opened-eye glyph with
        /// readable text, and going back shows the closed eye.
        /// </summary>
        private void ChangePasswordIcon(object sender, EventArgs e)
        {
            if (passwordIcon.IsVisible)
            {
                IsPassword = !IsPassword;
                passwordIcon.Text = IsPassword ? Application.Current.Resources["ClosedEye"] as string : Application.Current.Resources["OpenedEye"] as string;
            }
        }
    }
}
