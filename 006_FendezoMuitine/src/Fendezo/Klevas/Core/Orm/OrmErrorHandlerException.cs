using System;

namespace Fendezo.Klevas.Core.Orm
{
    /// <summary>
    /// An error the row's own handler has already shown; callers pass it on without showing it again.
    /// </summary>
    public class OrmErrorHandlerException : Exception
    {
        public OrmErrorHandlerException(string message) : base(message)
        {
        }

        public OrmErrorHandlerException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
