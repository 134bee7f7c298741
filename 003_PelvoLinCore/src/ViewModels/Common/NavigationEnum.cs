namespace PelvoLin.Core.ViewModels.Common
{
    /// <summary>
    /// Where a confirmation's button leads: one step back, the dashboard, or the landing page.
    /// </summary>
    public enum NavigationEnum
    {
        Simple,
        Root,
        Landing
    }
}
