// Stand-in for FFImageLoading.Forms: an image source for "resource://<ResourceId>" that opens that embedded resource.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class EmbeddedResourceImageSource : StreamImageSource
    {
        public EmbeddedResourceImageSource(Uri uri)
        {
            Uri = uri;
            Stream = token => Task.FromResult(Open(uri));
        }

        public Uri Uri { get; }

        // The id is taken from the original text, since Uri lower-cases its host part.
        private static Stream Open(Uri uri)
        {
            var resourceId = uri.OriginalString;
            var schemeEnd = resourceId.IndexOf("://", StringComparison.Ordinal);
            if (schemeEnd >= 0)
            {
                resourceId = resourceId.Substring(schemeEnd + 3);
            }
            resourceId = resourceId.TrimEnd('/');

            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic))
            {
                if (assembly.GetManifestResourceNames().Contains(resourceId))
                {
                    return assembly.GetManifestResourceStream(resourceId);
                }
            }
            throw new FileNotFoundException("No loaded assembly has the embedded resource " + resourceId, resourceId);
        }
    }
}
