using PelvoLin.Core.Data.Models;
using System.Threading.Tasks;

namespace PelvoLin.Core.Services.Interfaces
{
    /// <summary>
    /// Sign in with Apple; the platform head supplies the implementation.
    /// </summary>
    public interface IAppleSignInService
    {
        bool IsAvailable { get; }
        Task<Identity> SignInAsync();
    }
}
