// Stand-in for FFImageLoading: where a loaded image is kept for the next load of the same source.
namespace FFImageLoading.Cache
{
    public enum CacheType
    {
        Memory,
        Disk,
        All,
        None
    }
}
