/*
 * Plain data holders with auto-properties and no change notification. One describes a confirmation
 * screen, including the navigation target of its button; the other is a named item with a Base64
 * icon.
 */
namespace PelvoLin.Core.ViewModels.Common
{
    public class CommonConfirmationParaViewModel
    {
        public string ImageSource { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string ConfirmationButtonText { get; set; }
        public bool ShowBackButton { get; set; }
        public NavigationEnum ConfirmationButtonNavigationEnum { get; set; }
    }

    public class CommonNameIconItemViewModel
    {
        public string Name { get; set; }
        public string IconBase64 { get; set; }
    }
}
