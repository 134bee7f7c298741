// Stand-in for MvvmCross.Forms presentation attributes: how the presenter shows a page.
using System;

namespace MvvmCross.Forms.Presenters.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class MvxContentPagePresentationAttribute : Attribute
    {
        // Shown inside a NavigationPage (a new root one when the current root is not a NavigationPage).
        public bool WrapInNavigationPage { get; set; } = true;

        // Shown as the only page: the pages below it are removed.
        public bool NoHistory { get; set; }

        public bool Animated { get; set; } = true;

        public string Title { get; set; }
    }
}
