using System;
using System.Linq;
using System.Reflection;
using FFImageLoading.Forms;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Extensions
{
    [ContentProperty(nameof(Source))]
    internal class EmbeddedExtension : IMarkupExtension<ImageSource>
    {
        public string Source { get; set; }

        public ImageSource ProvideValue(IServiceProvider serviceProvider)
        {
            // A blank or whitespace Source fails at XAML parse time, reporting the XAML line when
            // the service provider supplies it.
            if (string.IsNullOrWhiteSpace(Source))
                throw new XamlParseException($"ImageResourceExtension requires {nameof(Source)} property to be set", (serviceProvider.GetService(typeof(IXmlLineInfoProvider)) as IXmlLineInfoProvider)?.XmlLineInfo ?? new XmlLineInfo(), null);

            var resourceId = EmbeddedHelper.GetFullResourceName(Source);
            return new EmbeddedResourceImageSource(new Uri("resource://PelvoLin.UI." + resourceId));
        }

        /// <summary>
        /// Satisfies the non-generic interface by forwarding to the typed ProvideValue.
        /// </summary>
        object
        IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
            => (this as IMarkupExtension<ImageSource>).ProvideValue(serviceProvider);
    }

    public class EmbeddedHelper
    {
        public static string GetFullResourceName(string resourceId)
        {
            // Names without one of the four known extensions are treated as PNG, so "logo" becomes
            // "logo.png".
            if (!resourceId.EndsWith(".png") && !resourceId.EndsWith(".jpg") && !resourceId.EndsWith(".svg") && !resourceId.EndsWith(".gif"))
            {
                resourceId = resourceId + ".png";
            }
            var isSvg = resourceId.EndsWith(".svg");
            var isGif = resourceId.EndsWith(".gif");
            // A single dot means a bare file name, which is placed under Assets, with svg and gif
            // in subfolders: "logo.svg" becomes "Assets.Svgs.logo.svg", and dotted paths pass
            // through unchanged.
            if (resourceId.Count(ch => ch == '.') == 1)
            {
                if (isSvg)
                {
                    resourceId = "Svgs." + resourceId;
                }
                else if (isGif)
                {
                    resourceId = "Gifs." + resourceId;
                }
                resourceId = "Assets." + resourceId;
            }
            return resourceId;
        }

        public static System.IO.Stream GetResource(string resourceId)
        {
            var resourceFullName = GetFullResourceName(resourceId);
            // GetManifestResourceStream returns null when no resource has this name.
            var fileImageSource = typeof(App).GetTypeInfo().Assembly.GetManifestResourceStream("PelvoLin.UI." + resourceFullName);
            return fileImageSource;
        }

        public static Uri LocalResourceUri(string source)
        {
            var resourceId = EmbeddedHelper.GetFullResourceName(source);
            return new Uri("resource://PelvoLin.UI." + resourceId);
        }
    }

    public static class EmbeddedResourceExtensions
    {
        // "logo_blue.svg".LocalResourceUri() gives the same uri as EmbeddedHelper.LocalResourceUri.
        public static Uri LocalResourceUri(this string source)
        {
            return EmbeddedHelper.LocalResourceUri(source);
        }
    }
}
