using System;

namespace Fendezo.Muitine.Core.Archive
{
    /// <summary>
    /// An SVS operation cannot be done (wrong document, already sent, no SVS warehouse).
    /// </summary>
    public class SvsOperationException : Exception
    {
        public SvsOperationException(string message)
            : base(message)
        {
        }
    }
}
