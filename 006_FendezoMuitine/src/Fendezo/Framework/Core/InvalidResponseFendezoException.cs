using System;

namespace Fendezo.Framework.Core
{
    /// <summary>
    /// A service did not answer or answered with something the program cannot use.
    /// </summary>
    public class InvalidResponseFendezoException : FendezoException
    {
        public InvalidResponseFendezoException(string message) : base(message)
        {
        }

        public InvalidResponseFendezoException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
