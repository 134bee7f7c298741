/*
 * Code-behind for a XAML resource dictionary, compiled ahead of time, which loads its resources on
 * construction.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace PelvoLin.UI.Resources
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Styles : ResourceDictionary
    {
        public Styles()
        {
            // Loads the entries declared in the XAML; without this call the dictionary stays
            // empty.
            InitializeComponent();
        }
    }
}
