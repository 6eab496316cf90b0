using System;

namespace Fendezo.Framework.Core
{
    /// <summary>
    /// An error the program explains to the user with its message.
    /// </summary>
    public class FendezoException : Exception
    {
        public FendezoException(string message) : base(message)
        {
        }

        public FendezoException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
