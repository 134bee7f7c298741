/*
 * Runs Google sign-in and sign-out through the plugin's client manager, and reports sign-in
 * failures as a returned value rather than a thrown exception.
 */
using Plugin.FacebookClient;
using Plugin.GoogleClient;
using Plugin.GoogleClient.Shared;
using System;
using System.Threading.Tasks;

namespace PelvoLin.Core.Services
{
    public class MediaAuthService : Interfaces.IMediaAuthService
    {
        /// <summary>
        /// Set to CrossGoogleClient.Current in the constructor; the public setter lets another
        /// manager be swapped in before GoogleLogin or Logout runs.
        /// </summary>
        public IGoogleClientManager GoogleClientManager { get; set; }

        public MediaAuthService()
        {
            GoogleClientManager = CrossGoogleClient.Current;
        }

        /// <summary>
        /// Returns null on success. For network, cancel, invalid-account, internal, not-initialized
        /// and base client errors it returns the caught exception, so callers branch on the result.
        /// Any other exception type still propagates.
        /// </summary>
        public async Task<Exception> GoogleLogin()
        {
            try
            {
                await GoogleClientManager.LoginAsync();
                return null;
            }
            catch (GoogleClientSignInNetworkErrorException netEx)
            {
                return netEx;
            }
            catch (GoogleClientSignInCanceledErrorException canEx)
            {
                return canEx;
            }
            catch (GoogleClientSignInInvalidAccountErrorException invalid)
            {
                return invalid;
            }
            catch (GoogleClientSignInInternalErrorException iEx)
            {
                return iEx;
            }
            catch(GoogleClientNotInitializedErrorException notInEx)
            {
                return notInEx;
            }
            catch (GoogleClientBaseException clientEx)
            {
                return clientEx;
            }
        }

        public void Logout()
        {
            GoogleClientManager.Logout();
        }
    }
}
