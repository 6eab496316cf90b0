using Fendezo.Muitine.Customs.BD;
using System;
using System.Collections.Generic;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// Asks the user interface for the documents open in it.
    /// </summary>
    public class CurrentDocumentsEventArgs : EventArgs
    {
        public IEnumerable<MuitineDocumentHead> Documents { get; set; }
    }
}
