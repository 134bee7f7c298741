// Stand-in for Plugin.FacebookClient: Facebook sign-in and user data from the account the host was given, else a cancel.
using System;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Plugin.FacebookClient
{
    public enum FacebookActionStatus
    {
        Canceled,
        Unauthorized,
        Completed,
        Error
    }

    public enum FacebookPermissionType
    {
        Read
    }

    public class FacebookResponse<T>
    {
        public FacebookResponse(FacebookActionStatus status, T data, string message)
        {
            Status = status;
            Data = data;
            Message = message;
        }

        public FacebookActionStatus Status { get; }
        public T Data { get; }
        public string Message { get; }
    }

    public class CrossFacebookClient
    {
        public static CrossFacebookClient Current { get; } = new CrossFacebookClient();

        // HOOK: the Graph API JSON of the account the user signs in with; null means the user cancels.
        public static string NextUserData { get; set; }

        /// <summary>
        /// No sign-in screen appears in this stub: the outcome depends only on NextUserData, and
        /// the permissions and permission type are ignored.
        /// </summary>
        public Task<FacebookResponse<bool>> LoginAsync(string[] permissions, FacebookPermissionType permissionType = FacebookPermissionType.Read)
        {
            if (NextUserData == null)
            {
                Console.WriteLine("[Facebook] sign-in canceled");
                return Task.FromResult(new FacebookResponse<bool>(FacebookActionStatus.Canceled, false, "The user canceled the sign-in."));
            }
            Console.WriteLine($"[Facebook] signed in as {JsonNode.Parse(NextUserData)?["email"]}");
            return Task.FromResult(new FacebookResponse<bool>(FacebookActionStatus.Completed, true, null));
        }

        /// <summary>
        /// Unlike the library, this stub makes no Graph request and needs no earlier LoginAsync. It
        /// copies only the asked-for fields that NextUserData has, so fields {"email","name"}
        /// against JSON holding only email give just {"email":…}.
        /// </summary>
        public Task<FacebookResponse<string>> RequestUserDataAsync(string[] fields, string[] permissions, FacebookPermissionType permissionType = FacebookPermissionType.Read)
        {
            if (NextUserData == null)
            {
                return Task.FromResult(new FacebookResponse<string>(FacebookActionStatus.Unauthorized, null, "No user is signed in."));
            }
            var user = JsonNode.Parse(NextUserData).AsObject();
            var data = new JsonObject();
            foreach (var field in fields)
            {
                if (user.TryGetPropertyValue(field, out var value))
                {
                    data[field] = value?.DeepClone();
                }
            }
            return Task.FromResult(new FacebookResponse<string>(FacebookActionStatus.Completed, data.ToJsonString(), null));
        }
    }
}
