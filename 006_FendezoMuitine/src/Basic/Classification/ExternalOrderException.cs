/*
 * Exception type that carries only a message, with no inner exception.
 */
using System;

namespace Fendezo.Muitine.Basic.Classification
{
    public class ExternalOrderException : Exception
    {
        public ExternalOrderException(string message)
            : base(message)
        {
        }
    }
}
