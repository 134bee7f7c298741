/*
 * Holds the current user's Identity; it can be set, updated or cleared.
 */
using PelvoLin.Core.Data.Models;

namespace PelvoLin.Core.Services.Interfaces
{
    public interface IIdentityService
    {
        Identity Identity { get; }
        void Clear();
        void SetIdentity(Identity identity);
        void UpdateIdentity(Identity identity);
    }
}
