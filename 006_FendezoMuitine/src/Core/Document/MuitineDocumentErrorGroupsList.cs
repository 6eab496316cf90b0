using Fendezo.Klevas.Core.Orm;
using System.Linq;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// A document's logic check errors, in groups.
    /// </summary>
    public class MuitineDocumentErrorGroupsList : OrmEntity<MuitineDocumentErrorGroup>
    {
        public int ErrorCount => this.Sum(group => group.Errors.Count);
    }
}
