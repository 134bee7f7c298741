// Stand-in for Xamarin.CommunityToolkit: a tab container that holds its strip and content settings (nothing is drawn).
using Xamarin.CommunityToolkit.UI.Views.Options;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.UI.Views
{
    public enum TabStripPlacement
    {
        Top,
        Bottom
    }

    /// <summary>
    /// This stub only stores these six properties. It has no tab items, strip or selection, and it
    /// draws nothing, unlike the toolkit's TabView, which builds and lays out its tabs.
    /// </summary>
    public class TabView : ContentView
    {
        public static readonly BindableProperty IsTabTransitionEnabledProperty =
            BindableProperty.Create(nameof(IsTabTransitionEnabled), typeof(bool), typeof(TabView), true);

        public static readonly BindableProperty TabStripHeightProperty =
            BindableProperty.Create(nameof(TabStripHeight), typeof(double), typeof(TabView), TabViewDefaults.TabStripHeight);

        public static readonly BindableProperty TabContentBackgroundColorProperty =
            BindableProperty.Create(nameof(TabContentBackgroundColor), typeof(Color), typeof(TabView), Color.Default);

        public static readonly BindableProperty TabStripPlacementProperty =
            BindableProperty.Create(nameof(TabStripPlacement), typeof(TabStripPlacement), typeof(TabView), TabStripPlacement.Top);

        public static readonly BindableProperty TabStripBackgroundColorProperty =
            BindableProperty.Create(nameof(TabStripBackgroundColor), typeof(Color), typeof(TabView), Color.Default);

        public static readonly BindableProperty TabIndicatorColorProperty =
            BindableProperty.Create(nameof(TabIndicatorColor), typeof(Color), typeof(TabView), Color.Default);

        public bool IsTabTransitionEnabled
        {
            get => (bool)GetValue(IsTabTransitionEnabledProperty);
            set => SetValue(IsTabTransitionEnabledProperty, value);
        }

        public double TabStripHeight
        {
            get => (double)GetValue(TabStripHeightProperty);
            set => SetValue(TabStripHeightProperty, value);
        }

        public Color TabContentBackgroundColor
        {
            get => (Color)GetValue(TabContentBackgroundColorProperty);
            set => SetValue(TabContentBackgroundColorProperty, value);
        }

        public TabStripPlacement TabStripPlacement
        {
            get => (TabStripPlacement)GetValue(TabStripPlacementProperty);
            set => SetValue(TabStripPlacementProperty, value);
        }

        public Color TabStripBackgroundColor
        {
            get => (Color)GetValue(TabStripBackgroundColorProperty);
            set => SetValue(TabStripBackgroundColorProperty, value);
        }

        public Color TabIndicatorColor
        {
            get => (Color)GetValue(TabIndicatorColorProperty);
            set => SetValue(TabIndicatorColorProperty, value);
        }
    }
}
