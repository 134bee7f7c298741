/*
 * Displays a gallery image supplied as a Base64 string. This CachedImage subclass has a Base64
 * bindable property that converts each new non-blank value into a stream through
 * ImageConversionHelper and sets that stream as the image Source.
 */
using PelvoLin.Core.Helpers;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.Controllers
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GalleryImageViewer : FFImageLoading.Forms.CachedImage
    {
        public GalleryImageViewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The callback is an async lambda, so the property setter returns before conversion
        /// finishes. Source changes later, once Base64ToStream completes.
        /// </summary>
        public static readonly BindableProperty Base64Property = BindableProperty.Create(nameof(Base64),
                                                                                                 typeof(string),
                                                                                                 typeof(GalleryImageViewer),
                                                                                                 string.Empty,
                                                                                                 BindingMode.TwoWay,
                                                                                                 propertyChanged: async (bindable, value, newValue) =>
                                                                                                 {
                                                                                                     var base64 = (string)newValue;

                                                                                                     // Null, empty or whitespace values are skipped,
                                                                                                     // which leaves the previous image on screen instead
                                                                                                     // of clearing it.
                                                                                                     if (!string.IsNullOrWhiteSpace(base64))
                                                                                                     {
                                                                                                         // The awaited stream is captured by the FromStream
                                                                                                         // factory below, which hands back that same instance
                                                                                                         // whenever it is called.
                                                                                                         var imageStream = await ImageConversionHelper.Base64ToStream(base64);

                                                                                                         ((GalleryImageViewer)bindable).Source = ImageSource.FromStream(() => imageStream);
                                                                                                     }                                                             
                                                                                                 });

        public string Base64
        {
            get=> (string) GetValue(Base64Property);
            set=> SetValue(Base64Property, value);
        }
    }
}
