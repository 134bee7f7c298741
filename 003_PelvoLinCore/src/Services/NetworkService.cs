/*
 * Builds three Refit clients for the same IApi contract, each with its own base URL, and runs
 * caller-supplied API calls on them only while the device has internet access. The main client
 * goes through an authenticating handler that receives callbacks for a token, for unauthorized
 * requests and for a cancellation token. Its providers are registered later with SetTokenProvider
 * and SetOnUnAuthorizedResolver. The other two clients share one plain handler.
 */
using PelvoLin.Api;
using PelvoLin.Core.Data.Exceptions;
using PelvoLin.Core.Network;
using PelvoLin.Core.Services.Interfaces;
using Refit;
using System;
using System.Net.Http;
using System.Net.Security;
using System.Security.Authentication;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace PelvoLin.Core.Services
{
    internal class NetworkService : INetworkService
    {
        private IApi _api;
        private IApi _wpApi; // Api for Wordpress
        private IApi _nicosiaApi;
        /// <summary>
        /// Each base URL comes from an environment variable when it is set, falling back to a
        /// built-in default.
        /// </summary>
        private readonly string _apiBaseUrl = Environment.GetEnvironmentVariable("PELVOLIN_API_URL") ?? "https://portal.bookings.example/api";
        private readonly string _wpApiBaseUrl = Environment.GetEnvironmentVariable("PELVOLIN_WP_URL") ?? "https://bookings.example";
        private readonly string _nicosiaApiBaseUrl = Environment.GetEnvironmentVariable("PELVOLIN_NICOSIA_URL") ?? "https://uservices-yodiwo.smartnicosia.eu/sc.cicicom.citizens/api";
        private Func<Task<string>> _tokenProvider;
        private Func<string, Task<bool>> _unAuthorizationResolver;

        public NetworkService()
        {
            SetupApi();
        }

        private void SetupApi()
        {
            // These wrapper methods look up the current provider fields on each call, so providers
            // set after construction are used whenever the handler invokes them.
            var messageHandler = new AuthenticatedHttpClientHandler(GetToken, ResolveUnAuthorizationRequest, GetCurrentCancellationToken)
            {
                ServerCertificateCustomValidationCallback = HttpsValidation.OnValidateCertificate
            };
            var mobileClient = new HttpClient(messageHandler)
            {
                BaseAddress = new Uri(_apiBaseUrl)
            };

            // Accepts a server certificate only when the platform reports no SSL policy errors;
            // this one handler instance backs both the _wpApi and _nicosiaApi clients.
            var handler = new HttpClientHandler
            {
                ServerCertificateCustomValidationCallback = (sender, cert, chain, sslPolicyErrors) =>
                {
                    return sslPolicyErrors == SslPolicyErrors.None;
                }
            };

            var wpClient = new HttpClient(handler)
            {
                BaseAddress = new Uri(_wpApiBaseUrl),
            };

            var nicosiaClient = new HttpClient(handler)
            {
                BaseAddress = new Uri(_nicosiaApiBaseUrl),
            };

            _api = RestService.For<IApi>(mobileClient);
            _wpApi = RestService.For<IApi>(wpClient);
            // Added before the Refit client is created, so this header goes out with every request
            // from the Nicosia client.
            nicosiaClient.DefaultRequestHeaders.Add("x-api-key", "YOUR_NICOSIA_API_KEY");
            _nicosiaApi = RestService.For<IApi>(nicosiaClient);
        }

        private Task<string> GetToken()
        {
            // With no provider set, this returns null rather than a Task.
            return _tokenProvider?.Invoke();
        }

        private async Task<CancellationToken?> GetCurrentCancellationToken()
        {
            // Always supplies CancellationToken.None.
            return CancellationToken.None;
        }

        /// <summary>
        /// Without a registered resolver, unauthorized requests resolve to false.
        /// </summary>
        private Task<bool> ResolveUnAuthorizationRequest(string url)
        {
            if (_unAuthorizationResolver != null)
            {
                return _unAuthorizationResolver(url);
            }

            return Task.FromResult(false);
        }
        /// <summary>
        /// Only full internet access counts; constrained or local-only access reports not
        /// connected.
        /// </summary>
        public bool IsConnected => Connectivity.NetworkAccess == NetworkAccess.Internet;

        /// <summary>
        /// The offline check throws NetworkConnectionException synchronously, before any Task
        /// exists, so callers must catch it around the call itself, not only when awaiting. The
        /// other Process methods follow the same pattern against their own client.
        /// </summary>
        public Task<T> ProcessApi<T>(Func<IApi, Task<T>> func)
        {
            if (IsConnected)
            {
                return func(_api);
            }
            else
            {
                throw new NetworkConnectionException();
            }
        }

        public Task ProcessApi(Func<IApi, Task> func)
        {
            if (IsConnected)
            {
                return func(_api);
            }
            else
            {
                throw new NetworkConnectionException();
            }
        }

        public Task<T> ProcessWpApi<T>(Func<IApi, Task<T>> func)
        {
            if (IsConnected)
            {
                return func(_wpApi);
            }
            else
            {
                throw new NetworkConnectionException();
            }
        }

        public Task ProcessWpApi(Func<IApi, Task> func)
        {
            if (IsConnected)
            {
                return func(_wpApi);
            }
            else
            {
                throw new NetworkConnectionException();
            }
        }

        public Task<T> ProcessNicosiaApi<T>(Func<IApi, Task<T>> func)
        {
            if (IsConnected)
            {
                return func(_nicosiaApi);
            }
            else
            {
                throw new NetworkConnectionException();
            }
        }

        public Task ProcessNicosiaApi(Func<IApi, Task> func)
        {
            if (IsConnected)
            {
                return func(_nicosiaApi);
            }
            else
            {
                throw new NetworkConnectionException();
            }
        }

        public void SetTokenProvider(Func<Task<string>> onTokenRequest)
        {
            _tokenProvider = onTokenRequest;
        }

        public void SetOnUnAuthorizedResolver(Func<string, Task<bool>> resolveUnAuthorizedRequest)
        {
            _unAuthorizationResolver = resolveUnAuthorizedRequest;
        }
    }
}
