/*
 * Presents one selectable filter entry as a StackLayout whose XAML-defined children (Name,
 * LeftImage, Checkbox, StackContent, FrameContent) are driven by bindable properties. Each
 * property's propertyChanged callback copies the new value into the matching child, so callers
 * only bind Text, Source, IsSelected and FullExpandHorizontaly. Selection can change through a
 * tap, a direct checkbox toggle or a binding. Each of these ends in HandleCheckbox, which keeps
 * the checkbox and the frame border in step with IsSelected. Only the tap and the user's own
 * checkbox toggle run Command, passing CommandParameter.
 */
using FFImageLoading.Forms;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Controllers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilterSelectableView : StackLayout
    {
        public FilterSelectableView()
        {
            // InitializeComponent builds the named children (Name, Checkbox, FrameContent and the
            // others) that the propertyChanged callbacks below write to.
            InitializeComponent();
        }

        /// <summary>
        /// Text is mirrored into the Name label. Xamarin.Forms runs the callback only when the
        /// value actually changes, so the default empty string never reaches the label through this
        /// path.
        /// </summary>
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text),
                                                                                                 typeof(string),
                                                                                                 typeof(FilterSelectableView),
                                                                                                 string.Empty,
                                                                                                 BindingMode.TwoWay,
                                                                                                 propertyChanged: (bindable, value, newValue) =>
                                                                                                 {
                                                                                                     ((FilterSelectableView)bindable).Name.Text = (string)newValue;
                                                                                                 });

        public string Text
        {
            set => SetValue(TextProperty, value);
            get => (string)GetValue(TextProperty);
        }

        /// <summary>
        /// Any change to IsSelected, whether from a binding, a tap or the checkbox, calls
        /// HandleCheckbox, the single place where the visual selection state is applied. Because
        /// the callback fires only on a real change, assigning the same value again does nothing.
        /// </summary>
        public static readonly BindableProperty IsSelectedProperty = BindableProperty.Create(nameof(IsSelected),
                                                                                                     typeof(bool),
                                                                                                     typeof(FilterSelectableView),
                                                                                                     false,
                                                                                                     BindingMode.TwoWay,
                                                                                                     propertyChanged: (bindable, value, newValue) =>
                                                                                                     {
                                                                                                         ((FilterSelectableView)bindable).HandleCheckbox();
                                                                                                     });

        public bool IsSelected
        {
            set => SetValue(IsSelectedProperty, value);
            get => (bool)GetValue(IsSelectedProperty);
        }

        /// <summary>
        /// Only a true value widens StackContent and Name to FillAndExpand. Setting the property
        /// back to false does not touch either child, so they keep FillAndExpand.
        /// </summary>
        public static readonly BindableProperty FullExpandHorizontalyProperty = BindableProperty.Create(nameof(FullExpandHorizontaly),
                                                                                                        typeof(bool),
                                                                                                        typeof(FilterSelectableView),
                                                                                                        false,
                                                                                                        BindingMode.TwoWay,
                                                                                                        propertyChanged: (bindable, value, newValue) =>
                                                                                                        {
                                                                                                            if ((bool)newValue)
                                                                                                            {
                                                                                                                ((FilterSelectableView)bindable).StackContent.HorizontalOptions = LayoutOptions.FillAndExpand;
                                                                                                                ((FilterSelectableView)bindable).Name.HorizontalOptions = LayoutOptions.FillAndExpand;
                                                                                                            }
                                                                                                        });

        public bool FullExpandHorizontaly
        {
            set => SetValue(FullExpandHorizontalyProperty, value);
            get => (bool) GetValue(FullExpandHorizontalyProperty);
        }

        /// <summary>
        /// The string is wrapped in FFImageLoading's DataUrlImageSource and assigned to LeftImage,
        /// so Source must carry data-URL text that this type accepts.
        /// </summary>
        public static readonly BindableProperty SourceProperty = BindableProperty.Create(nameof(Source),
                                                                                                 typeof(string),
                                                                                                 typeof(FilterSelectableView),
                                                                                                 string.Empty,
                                                                                                 BindingMode.TwoWay,
                                                                                                 propertyChanged: (bindable, value, newValue) =>
                                                                                                 {
                                                                                                     ((FilterSelectableView)bindable).LeftImage.Source = new DataUrlImageSource((string)newValue);
                                                                                                 });

        public string Source
        {
            set => SetValue(SourceProperty, value);
            get => (string)GetValue(SourceProperty);
        }

        /// <summary>
        /// Command has no change callback. It is read at the moment of a tap or a user checkbox
        /// toggle, so rebinding it takes effect on the next interaction.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command),
                                                                                   typeof(ICommand),
                                                                                   typeof(FilterSelectableView),
                                                                                   null,
                                                                                   BindingMode.TwoWay);
        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        /// <summary>
        /// CommandParameter is likewise read only when Command runs and is passed to Execute
        /// unchanged. Null is allowed.
        /// </summary>
        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter),
                                                                                           typeof(object),
                                                                                           typeof(FilterSelectableView),
                                                                                           null,
                                                                                           BindingMode.TwoWay);
        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }

        /// <summary>
        /// A tap flips IsSelected, and HandleCheckbox then sets Checkbox.IsChecked. That raises
        /// CheckedChanged, which Checkbox_CheckedChanged ignores, so Command runs once per tap.
        /// </summary>
        private void TapGestureRecognizer_Tapped(object sender, EventArgs e)
        {
            // Assigning through the property runs the IsSelected callback synchronously. The
            // checkbox and border therefore already show the new state before Command runs, and a
            // command that reads IsSelected sees the flipped value.
            IsSelected = !IsSelected;

            // A null Command is allowed: the tap still toggles selection, and only the execution
            // is skipped.
            if (Command != null)
                Command.Execute(CommandParameter);
        }

        /// <summary>
        /// This handler also fires when HandleCheckbox sets IsChecked from code (a tap or a
        /// binding). e.Value then equals the current IsSelected and the handler returns, so only a
        /// check by the user runs Command.
        /// </summary>
        private void Checkbox_CheckedChanged(object sender, CheckedChangedEventArgs e)
        {
            // Example: the user unticks a selected entry, so IsSelected is true and e.Value is
            // false. Because they differ, IsSelected becomes false and HandleCheckbox writes false
            // to IsChecked. IsChecked already holds false, so no second event is raised, and
            // Command runs once.
            if (IsSelected == e.Value)
                return;

            IsSelected = e.Value;

            if (Command != null)
                Command.Execute(CommandParameter);
        }

        private void HandleCheckbox()
        {
            // The checkbox is updated before the border. When IsChecked actually changes here,
            // Checkbox_CheckedChanged fires re-entrantly and returns early because IsSelected
            // already holds the new value.
            Checkbox.IsChecked = IsSelected;
            // The border colour is the only other selection cue: a fixed hex colour when selected,
            // transparent otherwise.
            FrameContent.BorderColor = IsSelected ? Color.FromHex("#3C9BD5") : Color.Transparent;          
        }
    }
}
