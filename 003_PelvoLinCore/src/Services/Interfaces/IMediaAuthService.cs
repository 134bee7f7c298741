/*
 * Google sign-in through Plugin.GoogleClient. GoogleLogin hands its outcome back as an Exception
 * value instead of throwing.
 */
using Plugin.GoogleClient;
using System;
using System.Threading.Tasks;

namespace PelvoLin.Core.Services.Interfaces
{
    public interface IMediaAuthService
    {
        IGoogleClientManager GoogleClientManager { get; set; }
        Task<Exception> GoogleLogin();
        void Logout();
    }
}
