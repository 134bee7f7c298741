/*
 * HTTP message handler built on ModernHttpClient's NativeMessageHandler that puts a current token
 * into every request that already has an Authorization header. After a 401 it can retry once, if a
 * resolver callback agrees. A cancellation token provider can replace the token passed in by the
 * caller.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using ModernHttpClient;

namespace PelvoLin.Core.Network
{
    public class AuthenticatedHttpClientHandler : NativeMessageHandler
    {
        /// <summary>
        /// Supplies the token value. It is called on every authenticated send, so a retry picks up
        /// a token that the resolver has just renewed.
        /// </summary>
        private readonly Func<Task<string>> _getToken;
        /// <summary>
        /// Receives the request URI after a 401 and returns whether the request should be sent
        /// again.
        /// </summary>
        private readonly Func<string, Task<bool>> _resolveUnAuthorizationRequest;
        private Func<Task<CancellationToken?>> getCancellationToken;

        public AuthenticatedHttpClientHandler(Func<Task<string>> getToken, Func<string, Task<bool>> resolveUnAuthorizationRequest ,Func<Task<CancellationToken?>> getCurrentCancellationToken)
        {
            // Only getToken is required. A null resolver turns off retries, and a null provider
            // leaves the caller's cancellation token in use.
            if (getToken == null) throw new ArgumentNullException(nameof(getToken));
            _getToken = getToken;
            _resolveUnAuthorizationRequest = resolveUnAuthorizationRequest;
            this.getCancellationToken = getCurrentCancellationToken;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // A non-null token from the provider replaces the caller's token for both the first
            // send and any retry.
            if(getCancellationToken != null)
                cancellationToken = (await getCancellationToken()) ?? cancellationToken;
            
            HttpResponseMessage response = await SendWithAuthenticationAsync(request, cancellationToken);
            // There is at most one retry, and the second response is returned as it is, even if it
            // is also a 401.
            if (response.StatusCode == HttpStatusCode.Unauthorized && _resolveUnAuthorizationRequest != null)
            {
                if (await _resolveUnAuthorizationRequest(request.RequestUri.ToString()))
                    response = await SendWithAuthenticationAsync(request, cancellationToken);
            }
            return response;
        }

        private async Task<HttpResponseMessage> SendWithAuthenticationAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            // Requests without an Authorization header are sent untouched. For the others the
            // scheme is kept and only the parameter is replaced, so "Bearer old" becomes "Bearer"
            // followed by the token that _getToken returns.
            AuthenticationHeaderValue auth = request.Headers.Authorization;
            if (auth != null)
            {
                string token = await _getToken().ConfigureAwait(false);
                request.Headers.Authorization = new AuthenticationHeaderValue(auth.Scheme, token);
            }
            return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
        }
    }
}
