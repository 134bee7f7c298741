// Stand-in for Xamarin.CommunityToolkit: the extensions namespace that IxsavioBanner's using line names; the app calls none of them.
namespace Xamarin.CommunityToolkit.Extensions
{
    public static class TabViewItemExtensions
    {
    }
}
