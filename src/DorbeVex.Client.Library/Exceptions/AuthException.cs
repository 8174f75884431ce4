using System;

namespace DorbeVex.Client.Library.Exceptions
{
    /// <summary>
    /// The account is expired or disabled
    /// </summary>
    public class AuthException : Exception
    {
        public AuthException(string message, Exception innerException) :
            base(message, innerException)
        { }
    }
}
