/*
 * Sets and reads the app culture as culture-name strings; SetupCulture's argument is optional.
 */
namespace PelvoLin.Core.Services.Interfaces
{
    public interface ICultureService
    {
        string SetupCulture(string culture = null);
        string GetCurrentCulture();
    }
}
