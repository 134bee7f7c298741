/*
 * Bare MvvmCross view model with no state, commands or logic.
 */
using MvvmCross.ViewModels;

namespace PelvoLin.Core.ViewModels
{
    public class MainViewModel : MvxViewModel
    {
        public MainViewModel()
        {
        }

    }
}
