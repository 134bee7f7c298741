/*
 * Post item data with an image held as raw bytes. ImageSource builds a new image source on each
 * read, and its stream factory wraps ImageByteArray in a fresh MemoryStream each time the image is
 * loaded.
 */
using System;
using Xamarin.Forms;
using System.IO;

namespace PelvoLin.Core.Data.Models
{
    public class CommonWpPostItem
    {
        public int Id { get; set; }
        public string FeaturedImageUri { get; set; }
        public string Title { get; set; }
        public DateTime DateTimeAdded { get; set; }
        public bool DisplayAdv { get; set; }
        public string HTMLContent { get; set; }
        public byte[] ImageByteArray { get; set; }

        public ImageSource ImageSource
        {
            get
            {
                // ImageByteArray must be set by the time the image loads, because the lambda reads
                // it then and not when the property is read.
                return ImageSource.FromStream(() => new MemoryStream(ImageByteArray));
            }
        }
    }
}
