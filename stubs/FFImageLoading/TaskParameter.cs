// Stand-in for FFImageLoading: the description of one image load (its base64 source and cache choice).
using FFImageLoading.Cache;

namespace FFImageLoading.Work
{
    public class TaskParameter
    {
        internal TaskParameter(string base64)
        {
            Base64 = base64;
            CacheType = CacheType.All;
        }

        public string Base64 { get; }

        public CacheType CacheType { get; private set; }

        public TaskParameter WithCache(CacheType cacheType)
        {
            CacheType = cacheType;
            return this;
        }
    }
}
