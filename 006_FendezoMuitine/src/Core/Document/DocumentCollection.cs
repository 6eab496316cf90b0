using Fendezo.Framework.Core.Documents;
using Fendezo.Klevas.Core.Orm;
using System.Collections.Generic;
using System.Linq;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// A list of document parts (rows) that is itself a node of the document.
    /// </summary>
    public class DocumentCollection<T> : OrmEntity<T>, IDocument where T : OrmEntityRowCore, new()
    {
        public DocumentCollection()
        {
        }

        public DocumentCollection(IDocument parent, string name)
        {
            Parent = parent;
            Name = name;
        }

        public IDocument Parent { get; set; }

        public string Name { get; protected set; }

        public bool IsFromBis { get; set; }

        public bool IsEditable { get; set; } = true;

        public DocumentValidationResults ValidationResults { get; } = new DocumentValidationResults();

        /// <summary>
        /// The rows of the list that are not marked deleted.
        /// </summary>
        public int CountNotDeleted => this.Count(item => !item.IsDeleted);

        public IEnumerable<IDocumentItem> GetDocumentItems()
        {
            return this.OfType<IDocument>().SelectMany(item => item.GetDocumentItems());
        }

        public void ResetMustUpdate()
        {
            foreach (var item in this.OfType<IDocument>())
                item.ResetMustUpdate();
        }
    }
}
