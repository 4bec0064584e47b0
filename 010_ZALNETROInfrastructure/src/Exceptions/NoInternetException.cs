using System;

namespace ZALNETRO.Infrastructure.Exceptions
{
    public class NoInternetException : Exception
    {
        /// <summary>
        /// Takes only a message; no inner exception is kept.
        /// </summary>
        public NoInternetException(string message) : base(message) { }
    }
}
