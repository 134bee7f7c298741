/*
 * Displays one row of card details, an offer-type image, a vendor image and a vendor name, inside
 * a frame. Each bindable property's change callback pushes the new string straight into its named
 * child element, so bound values appear without any further refresh step.
 */
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Controllers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AbleCardDetailsItemController : Frame
    {
        /// <summary>
        /// The callback only runs when the value actually changes, so a property left at its null
        /// default never writes to the OfferType image.
        /// </summary>
        public static readonly BindableProperty OfferTypeImageProperty = BindableProperty.Create(nameof(OfferTypeImage), typeof(string), typeof(AbleCardDetailsItemController), default(string), BindingMode.OneWay, null, (bindable, value, newValue) =>
        {
            var control = ((AbleCardDetailsItemController)bindable);
            control.OfferType.Source = newValue as string;
        });
        /// <summary>
        /// Pushes the store image string into VendorImage's Source.
        /// </summary>
        public static readonly BindableProperty StoreImageProperty = BindableProperty.Create(nameof(StoreImage), typeof(string), typeof(AbleCardDetailsItemController), default(string), BindingMode.OneWay, null, (bindable, value, newValue) =>
        {
            var control = ((AbleCardDetailsItemController)bindable);
            control.VendorImage.Source = newValue as string;
        });

        public static readonly BindableProperty NameProperty = BindableProperty.Create(nameof(Name), typeof(string), typeof(AbleCardDetailsItemController), default(string), BindingMode.OneWay, null, (bindable, value, newValue) =>
        {
            var control = ((AbleCardDetailsItemController)bindable);
            control.VendorName.Text = newValue as string;
        });

        public AbleCardDetailsItemController()
        {
            // This must run first, because the change callbacks write to the child elements it
            // creates.
            InitializeComponent();
        }

        public string OfferTypeImage
        {
            get { return (string)GetValue(OfferTypeImageProperty); }
            set { SetValue(OfferTypeImageProperty, value); }
        }

        public string StoreImage
        {
            get { return (string)GetValue(StoreImageProperty); }
            set { SetValue(StoreImageProperty, value); }
        }

        public string Name
        {
            get { return (string)GetValue(NameProperty); }
            set { SetValue(NameProperty, value); }
        }
    }
}
