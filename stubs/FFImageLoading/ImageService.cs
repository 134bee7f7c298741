// Stand-in for FFImageLoading: decodes base64 images and keeps the decoded bytes in a memory cache.
using System.Collections.Concurrent;
using System.IO;
using System.Threading.Tasks;
using FFImageLoading.Cache;
using FFImageLoading.Helpers;
using FFImageLoading.Work;

namespace FFImageLoading
{
    public class ImageService
    {
        private readonly ConcurrentDictionary<string, byte[]> _memoryCache = new ConcurrentDictionary<string, byte[]>();

        public static ImageService Instance { get; } = new ImageService();

        public TaskParameter LoadBase64String(string data)
        {
            return new TaskParameter(data);
        }

        // Memory and All keep the bytes in memory; Disk and None decode every time.
        internal byte[] GetBytes(TaskParameter parameters)
        {
            var useMemory = parameters.CacheType == CacheType.Memory || parameters.CacheType == CacheType.All;
            if (useMemory && parameters.Base64 != null && _memoryCache.TryGetValue(parameters.Base64, out var cached))
            {
                return cached;
            }
            var bytes = Base64Data.Decode(parameters.Base64);
            if (useMemory)
            {
                _memoryCache[parameters.Base64] = bytes;
            }
            return bytes;
        }
    }

    public static class TaskParameterExtensions
    {
        // Each call gets its own read-only stream over the decoded bytes.
        public static Task<Stream> AsPNGStreamAsync(this TaskParameter parameters)
        {
            return Task.Run(() => (Stream)new MemoryStream(ImageService.Instance.GetBytes(parameters), false));
        }
    }
}
