using Fendezo.Framework.Core.Documents;
using System.Collections.Generic;

namespace Fendezo.Muitine.Core.Document
{
    /// <summary>
    /// A node of a document: a single item or a group of items.
    /// </summary>
    public interface IDocument
    {
        IDocument Parent { get; set; }

        /// <summary>
        /// Name of the node in its parent (the property name).
        /// </summary>
        string Name { get; }

        /// <summary>
        /// True for parts that came from the goods (BIS) list.
        /// </summary>
        bool IsFromBis { get; set; }

        /// <summary>
        /// The user may change the node.
        /// </summary>
        bool IsEditable { get; set; }

        DocumentValidationResults ValidationResults { get; }

        /// <summary>
        /// The items of this node: itself for an item, all items below it for a group.
        /// </summary>
        IEnumerable<IDocumentItem> GetDocumentItems();

        void ResetMustUpdate();
    }
}
