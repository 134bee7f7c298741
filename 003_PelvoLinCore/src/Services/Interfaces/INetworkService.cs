/*
 * Runs a call against IApi, with one method for each service: the main API, WordPress and the
 * Nicosia parkings. It also holds two callbacks, one supplying the token and one resolving an
 * unauthorized request.
 */
using PelvoLin.Api;
using System;
using System.Threading.Tasks;

namespace PelvoLin.Core.Services.Interfaces
{
    public interface INetworkService
    {
        Task<T> ProcessApi<T>(Func<IApi, Task<T>> func);
        Task<T> ProcessWpApi<T>(Func<IApi, Task<T>> func);
        Task<T> ProcessNicosiaApi<T>(Func<IApi, Task<T>> func);
        void SetTokenProvider(Func<Task<string>> onTokenRequest);
        void SetOnUnAuthorizedResolver(Func<string, Task<bool>> resolveUnAuthorizedRequest);
    }
}
