// Stand-in for FFImageLoading.Svg.Forms: the cached image view used for SVG (and other) sources; it holds the same values.
using FFImageLoading.Forms;

namespace FFImageLoading.Svg.Forms
{
    public class SvgCachedImage : CachedImage
    {
    }
}
