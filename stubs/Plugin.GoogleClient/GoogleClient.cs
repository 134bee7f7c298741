// Stand-in for Plugin.GoogleClient: Google sign-in with the account the host was given, else a cancel.
using System;
using System.Threading.Tasks;
using Plugin.GoogleClient.Shared;

namespace Plugin.GoogleClient
{
    public enum GoogleActionStatus
    {
        Canceled,
        Completed
    }

    public class GoogleClientResultEventArgs<T> : EventArgs
    {
        public GoogleClientResultEventArgs(T data, GoogleActionStatus status)
        {
            Data = data;
            Status = status;
        }

        public T Data { get; }
        public GoogleActionStatus Status { get; }
    }

    public interface IGoogleClientManager
    {
        event EventHandler<GoogleClientResultEventArgs<GoogleUser>> OnLogin;
        Task LoginAsync();
        void Logout();
    }

    public class CrossGoogleClient : IGoogleClientManager
    {
        public static IGoogleClientManager Current { get; } = new CrossGoogleClient();

        // HOOK: the account the user picks at the next sign-in; null means the user cancels.
        public static GoogleUser NextUser { get; set; }

        public event EventHandler<GoogleClientResultEventArgs<GoogleUser>> OnLogin;

        /// <summary>
        /// No account picker appears in this stub. With NextUser null, OnLogin fires with Canceled
        /// and the task faults with GoogleClientSignInCanceledErrorException. Otherwise it
        /// completes for NextUser.
        /// </summary>
        public Task LoginAsync()
        {
            var user = NextUser;
            if (user == null)
            {
                Console.WriteLine("[Google] sign-in canceled");
                OnLogin?.Invoke(this, new GoogleClientResultEventArgs<GoogleUser>(null, GoogleActionStatus.Canceled));
                return Task.FromException(new GoogleClientSignInCanceledErrorException("The user canceled the sign-in."));
            }
            Console.WriteLine($"[Google] signed in as {user.Email}");
            OnLogin?.Invoke(this, new GoogleClientResultEventArgs<GoogleUser>(user, GoogleActionStatus.Completed));
            return Task.CompletedTask;
        }

        /// <summary>
        /// This stub only prints a line and signs no one out. NextUser stays set, so the next
        /// LoginAsync signs in again.
        /// </summary>
        public void Logout()
        {
            Console.WriteLine("[Google] signed out");
        }
    }
}

namespace Plugin.GoogleClient.Shared
{
    public class GoogleUser
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public string GivenName { get; set; }
        public string FamilyName { get; set; }
        public string Email { get; set; }
    }

    public class GoogleClientBaseException : Exception
    {
        public GoogleClientBaseException()
        {
        }

        public GoogleClientBaseException(string message) : base(message)
        {
        }
    }

    public class GoogleClientSignInNetworkErrorException : GoogleClientBaseException
    {
    }

    public class GoogleClientSignInCanceledErrorException : GoogleClientBaseException
    {
        public GoogleClientSignInCanceledErrorException(string message) : base(message)
        {
        }
    }

    public class GoogleClientSignInInvalidAccountErrorException : GoogleClientBaseException
    {
    }

    public class GoogleClientSignInInternalErrorException : GoogleClientBaseException
    {
    }

    public class GoogleClientNotInitializedErrorException : GoogleClientBaseException
    {
    }
}
