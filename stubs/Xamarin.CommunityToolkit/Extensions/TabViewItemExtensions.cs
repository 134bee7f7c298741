// Stand-in for Xamarin.CommunityToolkit: helpers on tab items.
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Extensions
{
    public static class TabViewItemExtensions
    {
        // The text colour a tab shows: the selected colour when selected and set, else its normal colour.
        public static Color ColorFor(this TabViewItem item, bool selected)
        {
            return selected && item.TextColorSelected != Color.Default ? item.TextColorSelected : item.TextColor;
        }
    }
}
