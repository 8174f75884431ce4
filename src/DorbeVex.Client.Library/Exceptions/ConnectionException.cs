using System;

namespace DorbeVex.Client.Library.Exceptions
{
    /// <summary>
    /// The server refused the login or password
    /// </summary>
    public class ConnectionException : Exception
    {
        public ConnectionException(string message, Exception innerException) :
            base(message, innerException)
        { }
    }
}
