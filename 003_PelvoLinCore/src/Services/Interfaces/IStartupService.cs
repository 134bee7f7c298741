/*
 * Startup work as one awaitable step, registered as a singleton in App.
 */
using System.Threading.Tasks;

namespace PelvoLin.Core.Services.Interfaces
{
    public interface IStartupService
    {
        Task ProcessStartup();
    }
}
