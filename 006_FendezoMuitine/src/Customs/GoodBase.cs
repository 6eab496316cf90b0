using System.Collections.Generic;
using System.Linq;
using Fendezo.Framework.Core.Documents;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.Customs
{
    /// <summary>
    /// A goods part of a document.
    /// </summary>
    public class GoodBase : DocumentGroup
    {
        public GoodBase()
        {
        }

        public GoodBase(IDocument parent) : base(parent)
        {
        }

        /// <summary>
        /// The document items of the goods part.
        /// </summary>
        public virtual List<IDocumentItem> GoodDocumentItems => GetDocumentItems().ToList();
    }
}
