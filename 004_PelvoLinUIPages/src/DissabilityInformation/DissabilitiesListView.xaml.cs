/*
 * A CollectionView whose settings come from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Pages.DissabilityInformation
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DissabilitiesListView : CollectionView
    {
        public DissabilitiesListView()
        {
            // Applies the XAML-declared properties to this view.
            InitializeComponent();
        }
    }
}
