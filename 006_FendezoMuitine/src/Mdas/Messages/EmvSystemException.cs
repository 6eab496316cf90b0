using System;
using System.Collections.Generic;

namespace Fendezo.Muitine.Mdas.Messages
{
    /// <summary>
    /// An error the EMV gateway or a customs system answered with: its code and the errors it
    /// listed.
    /// </summary>
    public class EmvSystemException : Exception
    {
        public EmvSystemException(string message, string code = null, IEnumerable<string> errors = null, Exception innerException = null)
            : base(message, innerException)
        {
            Code = code;
            Errors = new List<string>(errors ?? new string[0]);
        }

        public string Code { get; }

        public List<string> Errors { get; }
    }
}
