/*
 * Error kinds for data processing. None is the only member declared.
 */
namespace PelvoLin.Core.Data.Models
{
    public enum DataProcessingErrorTypes
    {
        None
    }
}
