using System;

namespace DorbeVex.Api
{
    /// <summary>
    /// Exception type for the API layer. It carries only a message and an optional inner exception,
    /// with no ResultCode.
    /// </summary>
    public class ApiException : Exception
    {
        /// <summary>
        /// Constructor for ApiException
        /// </summary>
        public ApiException(string message) :
            base(message)
        { }

        /// <summary>
        /// Constructor for ApiException
        /// </summary>
        public ApiException(string message, Exception innerException) :
            base(message, innerException)
        { }
    }
}
