using Fendezo.Klevas.Core.Controls.Grid;
using Fendezo.Klevas.Core.Orm;
using System.Collections;
using System.Collections.Generic;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// A titled group of errors in the error list.
    /// </summary>
    public class MuitineDocumentErrorGroup : OrmEntityRowCore, IUiGridGroupDescriptor
    {
        public string Description { get; set; } = "";

        public List<BdErrorItem> Errors { get; } = new List<BdErrorItem>();

        public IEnumerator GetEnumerator()
        {
            return Errors.GetEnumerator();
        }
    }
}
