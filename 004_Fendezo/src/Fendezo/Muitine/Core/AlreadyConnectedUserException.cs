/*
 * Signals an already connected user; deriving from UnauthorizedAccessException lets handlers for
 * that type catch it, and MuitineServerValidationError tags it with its own error key.
 */
using System;

namespace Fendezo.Muitine.Core
{
    public class AlreadyConnectedUserException : UnauthorizedAccessException
    {
        public AlreadyConnectedUserException()
        {
        }

        public AlreadyConnectedUserException(string message) : base(message)
        {
        }

        public AlreadyConnectedUserException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
