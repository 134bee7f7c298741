// Stand-in for Xamarin.CommunityToolkit: default values of the tab views.
namespace Xamarin.CommunityToolkit.UI.Views.Options
{
    public static class TabViewDefaults
    {
        public const double TabStripHeight = 48;

        public const double FontSize = 14;
    }
}
