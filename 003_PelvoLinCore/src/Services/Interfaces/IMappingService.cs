/*
 * Declares no members; App registers MappingService for it as a singleton.
 */
namespace PelvoLin.Core.Services.Interfaces
{
    public interface IMappingService
    {
    }
}
