namespace PelvoLin.Core.ViewModels.Shared.Models
{
    /// <summary>
    /// The form's steps in order; the view model steps through them by adding and subtracting.
    /// </summary>
    public enum DissabilityInformationSteps
    {
        Dissabilities,
        Countries,
        City,
        DateOfBirth
    }
}
