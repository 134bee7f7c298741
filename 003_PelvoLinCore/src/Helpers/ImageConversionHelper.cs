/*
 * Decodes a base64 image through FFImageLoading, with caching enabled for all cache types, and
 * re-encodes it as a PNG stream.
 */
using System;
using System.IO;
using System.Threading.Tasks;

using FFImageLoading;
using FFImageLoading.Cache;

namespace PelvoLin.Core.Helpers
{
    public static class ImageConversionHelper
    {
        public static async Task<Stream> Base64ToStream(string base64)
        {
            try
            {
                return await ImageService.Instance.LoadBase64String(base64).WithCache(CacheType.All).AsPNGStreamAsync();
            }
            catch (Exception)
            {
                // Any decoding or loading error becomes a null stream, so callers must check for
                // null.
                return null;
            }
        }
    }
}
