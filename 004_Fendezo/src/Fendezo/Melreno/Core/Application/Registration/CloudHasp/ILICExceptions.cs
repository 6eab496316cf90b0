/*
 * Defines nine exception types that all derive from ILICException and add no members of their own,
 * so they differ only by type. Each has the same three constructors: a parameterless one, one
 * taking a ServiceResult and a message, and one that also takes an inner exception. The last two
 * pass every argument straight to the matching base constructor. Callers can catch one specific
 * type to react to a single kind of failure, or catch ILICException to handle them all in one
 * place.
 */
using System;
using Fendezo.Muitine.Core.Application.Registration.CloudHasp;
using Fendezo.Muitine.Core.Application.Server.CloudHasp;

namespace Fendezo.Melreno.Core.Application.Registration.CloudHasp
{
    /// <summary>
    /// No extra state is kept, so the type alone tells a handler which kind of failure occurred.
    /// </summary>
    public class ILICUsersException : ILICException
    {
        /// <summary>
        /// The empty body chains implicitly to ILICException's parameterless constructor, so no
        /// ServiceResult or message is supplied here.
        /// </summary>
        public ILICUsersException()
        {
        }

        public ILICUsersException(ServiceResult result, string message) : base(result, message)
        {
        }

        /// <summary>
        /// Passing the inner exception keeps the original cause and its stack trace reachable
        /// through InnerException.
        /// </summary>
        public ILICUsersException(ServiceResult result, string message, Exception innerException) : base(result, message, innerException)
        {
        }
    }

    public class ILICCheckConnectionException : ILICException
    {
        public ILICCheckConnectionException()
        {
        }

        public ILICCheckConnectionException(ServiceResult result, string message) : base(result, message)
        {
        }

        public ILICCheckConnectionException(ServiceResult result, string message, Exception innerException) : base(result, message, innerException)
        {
        }
    }

    /// <summary>
    /// Neither this type nor ILICCheckConnectionException derives from the other, so a catch for
    /// one does not catch the other.
    /// </summary>
    public class ILICCheckException : ILICException
    {
        public ILICCheckException()
        {
        }

        public ILICCheckException(ServiceResult result, string message) : base(result, message)
        {
        }

        public ILICCheckException(ServiceResult result, string message, Exception innerException) : base(result, message, innerException)
        {
        }
    }

    public class ILICMigrateException : ILICException
    {
        public ILICMigrateException()
        {
        }

        public ILICMigrateException(ServiceResult result, string message) : base(result, message)
        {
        }

        public ILICMigrateException(ServiceResult result, string message, Exception innerException) : base(result, message, innerException)
        {
        }
    }

    /// <summary>
    /// Any change to ILICException's constructor signatures must be mirrored in each of these
    /// classes, since they forward to those signatures directly.
    /// </summary>
    public class ILICMustCloseException : ILICException
    {
        public ILICMustCloseException()
        {
        }

        public ILICMustCloseException(ServiceResult result, string message) : base(result, message)
        {
        }

        public ILICMustCloseException(ServiceResult result, string message, Exception innerException) : base(result, message, innerException)
        {
        }
    }

    public class ILICPingException : ILICException
    {
        public ILICPingException()
        {
        }

        public ILICPingException(ServiceResult result, string message) : base(result, message)
        {
        }

        public ILICPingException(ServiceResult result, string message, Exception innerException) : base(result, message, innerException)
        {
        }
    }

    public class ILICLogoutException : ILICException
    {
        public ILICLogoutException()
        {
        }

        public ILICLogoutException(ServiceResult result, string message) : base(result, message)
        {
        }

        public ILICLogoutException(ServiceResult result, string message, Exception innerException) : base(result, message, innerException)
        {
        }
    }

    /// <summary>
    /// A catch for this type must come before any catch for ILICException, because the compiler
    /// rejects a derived-type catch that follows its base.
    /// </summary>
    public class ILICLoginException : ILICException
    {
        public ILICLoginException()
        {
        }

        public ILICLoginException(ServiceResult result, string message) : base(result, message)
        {
        }

        public ILICLoginException(ServiceResult result, string message, Exception innerException) : base(result, message, innerException)
        {
        }
    }

    public class ILICActivationException : ILICException
    {
        public ILICActivationException()
        {
        }

        public ILICActivationException(ServiceResult result, string message) : base(result, message)
        {
        }

        public ILICActivationException(ServiceResult result, string message, Exception innerException) : base(result, message, innerException)
        {
        }
    }
}
