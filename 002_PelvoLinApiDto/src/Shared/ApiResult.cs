using System;

namespace PelvoLin.Api.Models
{
    /// <summary>
    /// A call result that says itself whether it succeeded and, if not, why.
    /// </summary>
    public class ApiResult
    {
        public bool IsSuccessful { get; set; }

        public string ErrorMessage { get; set; }

        public string GetErrorMessage()
        {
            return ErrorMessage;
        }
    }

    /// <summary>
    /// An error the API reported; its message is shown to the user.
    /// </summary>
    public class ApiErrorException : Exception
    {
        public ApiErrorException(string message) : base(message)
        {
        }
    }
}
