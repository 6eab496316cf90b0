using System;
using Fendezo.Framework.Core;

namespace Fendezo.Klevas.Core.Application
{
    /// <summary>
    /// The record, file or document the action needs is not there (nothing selected, file gone).
    /// </summary>
    public class DocumentNotFoundFendezoException : FendezoException
    {
        public DocumentNotFoundFendezoException(string message) : base(message)
        {
        }

        public DocumentNotFoundFendezoException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
