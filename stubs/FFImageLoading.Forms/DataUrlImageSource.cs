// Stand-in for FFImageLoading.Forms: an image source made from a data url (or bare base64) that opens as the decoded bytes.
using System.IO;
using System.Threading.Tasks;
using FFImageLoading.Helpers;
using Xamarin.Forms;

namespace FFImageLoading.Forms
{
    public class DataUrlImageSource : StreamImageSource
    {
        public DataUrlImageSource(string dataUrl)
        {
            DataUrl = dataUrl;
            Stream = token => Task.FromResult<Stream>(new MemoryStream(Base64Data.Decode(DataUrl), false));
        }

        public string DataUrl { get; }
    }
}
