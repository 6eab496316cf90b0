/*
 * The base for list entries, giving each entry an int sequenceNumber item in every constructor,
 * before any subclass creates its own items. The third constructor also forwards a name to
 * DocumentGroup.
 */
using System;
using Fendezo.Muitine.Core.Document;

namespace Fendezo.Muitine.IMdas.Hx
{
    /// <summary>
    /// An entry of an IMDAS declaration's list, numbered by sequenceNumber.
    /// </summary>
    public class HxDocumentListItem : DocumentGroup
    {
        public HxDocumentListItem()
        {
            CreateItems();
        }

        public HxDocumentListItem(IDocument parent) : base(parent)
        {
            CreateItems();
        }

        public HxDocumentListItem(IDocument parent, string name) : base(parent, name)
        {
            CreateItems();
        }

        private void CreateItems()
        {
            sequenceNumber = new DocumentItem<int>(this, nameof(sequenceNumber));
        }

        public DocumentItem<int> sequenceNumber { get; private set; }
    }
}
