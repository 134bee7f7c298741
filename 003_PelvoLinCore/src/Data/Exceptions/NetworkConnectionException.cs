/*
 * Exception type that carries only the fixed message "No network." and adds no members of its own.
 */
using System;

namespace PelvoLin.Core.Data.Exceptions
{
    public class NetworkConnectionException : Exception
    {
        public NetworkConnectionException() : base("No network.")
        {
        }
    }
}
